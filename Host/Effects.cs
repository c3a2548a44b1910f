using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>
    /// The small helper components the editor put on scene objects: effects (TouchEffect, UIDepth,
    /// TestL, Delay, TeXiao, ParticleSystemPlay_UntimeScale), visibility (CameraShowEnter),
    /// sound tools (AudioTool, Music2) and the stage list's drag (Move, Globe). The one-line ones
    /// sit in the builders: UIDepth on MainUI's first guide, TextSpacing on its gold text,
    /// ISFightScene in MainUI and the battle, AutoDestory on the skill-4 mark's blast.
    /// </summary>
    public static partial class Scenes
    {
        /// <summary>MainUI: a press anywhere replays the click effect there (TouchEffect); the effect draws above the UI (UIDepth on its renderer).</summary>
        static void BuildTouchEffect(Transform canvas)
        {
            TouchEffect touch = Ed.Ui("TouchEffect", canvas).AddComponent<TouchEffect>();
            GameObject effect = Ed.Ui("ClickEffect", canvas, false);
            effect.AddComponent<ParticleSystem>();
            effect.AddComponent<Renderer>();
            UIDepth depth = effect.AddComponent<UIDepth>();
            depth.isUI = false;
            depth.order = 100;
            touch.Toucheffect = effect;
            touch.ToucheffectPartent = canvas as RectTransform;
        }

        /// <summary>MainUI's idle particle effect: its glow starts a second early (TestL), its sparkle shows a second after the effect (Delay).</summary>
        static void BuildMainSceneEffect(GameObject effect)
        {
            ParticleSystem glow = Ed.Obj("Glow", effect.transform).AddComponent<ParticleSystem>();
            glow.startDelay = 2f;
            TestL early = effect.AddComponent<TestL>();
            early.lizi = new ParticleSystem[] { glow };
            early.time = 1f;
            GameObject sparkle = Ed.Obj("Sparkle", effect.transform);
            sparkle.AddComponent<ParticleSystem>();
            sparkle.AddComponent<Delay>();
        }

        /// <summary>A MainUI hero model: its renderer reports visibility (CameraShowEnter); its voice lines play on its own source (Music2, from its animation events).</summary>
        static void BuildMenuHero(GameObject model, int index)
        {
            model.AddComponent<Renderer>();
            model.AddComponent<CameraShowEnter>();
            Music2 voice = model.AddComponent<Music2>();
            voice.movAudio = model.AddComponent<AudioSource>();
            voice.music2 = Clips.Set("role" + (index + 1) + "_", 5);
        }

        /// <summary>The hero panel's level-up button plays the level-up sound on its own source (AudioTool).</summary>
        static void AddLevelUpSound(GameObject button)
        {
            AudioTool sound = button.AddComponent<AudioTool>();
            sound.audiosoucre = button.AddComponent<AudioSource>();
            button.GetComponent<Button>().AddCall(sound, "Play", "JueSeLevelUP");
        }

        /// <summary>Stage select: the stage-choice effect "Texiao" with its particles (TeXiao); the stage list "Di" scrolls by drag (Move, Globe).</summary>
        static void AddStageListParts(Transform ui, GameObject di)
        {
            GameObject effect = ui.Find("Texiao").gameObject;
            effect.AddComponent<ParticleSystem>();
            effect.AddComponent<TeXiao>();
            di.AddComponent<Move>();
            di.AddComponent<Globe>();
        }

        /// <summary>The win panel's effect keeps moving while the game is paused (ParticleSystemPlay_UntimeScale).</summary>
        static void BuildWinEffect(Transform win)
        {
            GameObject effect = Ed.Obj("WinEffect", win);
            ParticleSystemPlay_UntimeScale play = effect.AddComponent<ParticleSystemPlay_UntimeScale>();
            Ed.Set(play, "ParticleSystems", new ParticleSystem[] { effect.AddComponent<ParticleSystem>() });
        }
    }
}
