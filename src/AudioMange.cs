/*
 * Plays named clips on seven fixed audio sources: three UI channels, the player, scene music and
 * two monster channels. Each clip is looked up through AudioClicpSouces, and a name with no clip
 * is logged as an error. One instance, set in Awake, survives scene loads. Start caches the Player
 * data object, which AudioSoucesVolumeChange reads to mute every source or give them all the
 * player's volume, so that method needs Start to have run first.
 */
using UnityEngine;

public class AudioMange : MonoBehaviour
{
    public static AudioMange GetInstance
    {
        get { return instance; }
    }

    static AudioMange instance;

    public AudioSource UIAudioSources1;
    public AudioSource UIAudioSources2;
    public AudioSource UIAudioSources3;
    public AudioSource PlayerAudioSources;
    public AudioSource SceneBgmSources;
    public AudioSource Monster1Sources;
    public AudioSource Monster2Sources;
    

    Player player;

    void Awake()
    {
        // The first instance to wake is kept alive across scene loads by DontDestroyOnLoad; the
        // copy that a later load of its scene brings is removed.
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    // Use this for initialization
    void Start () {
        player = Player.GetInstance();
    }


    //UIAudioSource音频播放
    public void UIAudioSource1Play(string name)
    {
        AudioClip clip = AudioClicpSouces.GetInstance.GetAudioClip(name);
        if (clip != null)
        {
            // Stopping before swapping the clip cuts off whatever this channel was playing, and
            // the new clip starts from the beginning.
            UIAudioSources1.Stop();
            UIAudioSources1.clip = clip;
            UIAudioSources1.Play();
        }
        else
        {
            Debug.LogError("AudioClicp " + name + "   is no exit");
        }
    }

    public void UIAudioSource2Play(string name,bool isloop = false)
    {
        AudioClip clip = AudioClicpSouces.GetInstance.GetAudioClip(name);
        if (clip != null)
        {
            UIAudioSources2.Stop();
            UIAudioSources2.clip = clip;
            UIAudioSources2.Play();
            // loop is set after Play; it still applies to the clip that is now playing.
            UIAudioSources2.loop = isloop;
        }
        else
        {
            Debug.LogError("AudioClicp " + name + "   is no exit");
        }
    }
    public void UIAudioSource3Play(string name, bool isloop = false)
    {
        AudioClip clip = AudioClicpSouces.GetInstance.GetAudioClip(name);
        if (clip != null)
        {
            UIAudioSources3.Stop();
            UIAudioSources3.clip = clip;
            UIAudioSources3.Play();
            UIAudioSources3.loop = isloop;
        }
        else
        {
            Debug.LogError("AudioClicp " + name + "   is no exit");
        }
    }

    //PlayerAudioSource音频播放
    public void PlayerAudioSourcePlay(string name, bool isloop = false)
    {
        AudioClip clip = AudioClicpSouces.GetInstance.GetAudioClip(name);
        if (clip != null)
        {
            // A looping request for the clip already loaded and playing returns early. Example:
            // two calls with the same name and isloop true leave the first playback running, while
            // with isloop false the second call restarts it.
            if (PlayerAudioSources.clip != null && PlayerAudioSources.clip.name.Equals(name) && isloop && PlayerAudioSources.isPlaying)
            {
                return;
            }
            PlayerAudioSources.Stop();
            PlayerAudioSources.clip = clip;
            PlayerAudioSources.Play();
            PlayerAudioSources.loop = isloop;
        }
        else
        {
            Debug.LogError("AudioClicp " + name + "   is no exit");
        }
    }

    //Play 停止播放
    public void PlayerAudioSourceStop(string name)
    {
        // Stops only if the named clip is the one loaded, so a stop for a sound that another clip
        // has already replaced leaves the newer one playing.
        if (PlayerAudioSources.clip != null && PlayerAudioSources.clip.name.Equals(name))
        {
            PlayerAudioSources.Stop();
        }
    }

    //场景背景音乐
    public void SceneBgmAudioSourcePlay(string name)
    {
        // Same clip as the current music: it resumes only if stopped, so a scene asking for music
        // that is already playing does not restart it.
        if (SceneBgmSources.clip.name.Equals(name))
        {
            if (!SceneBgmSources.isPlaying)
            {
                SceneBgmSources.Play();
            }

        }
        else
        {
            // Only a different name goes through the lookup; a missing clip leaves the old music
            // as it was.
            AudioClip clip = AudioClicpSouces.GetInstance.GetAudioClip(name);
            if (clip != null)
            {
                SceneBgmSources.Stop();
                SceneBgmSources.clip = clip;
                SceneBgmSources.Play();
            }
            else
            {
                Debug.LogError("AudioClicp " + name + "   is no exit");
            }
        }

    }

    public void SceneBgmAudioSourceStop()
    {
        SceneBgmSources.Stop();
    }

    public void MonsterSource1Play(string name)
    {
        AudioClip clip = AudioClicpSouces.GetInstance.GetAudioClip(name);
        if (clip != null)
        {
            Monster1Sources.Stop();
            Monster1Sources.clip = clip;
            Monster1Sources.Play();
        }
        else
        {
            Debug.LogError("AudioClicp " + name + "   is no exit");
        }
    }

    public void MonsterSource2Play(string name)
    {
        AudioClip clip = AudioClicpSouces.GetInstance.GetAudioClip(name);
        if (clip != null)
        {
            Monster2Sources.Stop();
            Monster2Sources.clip = clip;
            Monster2Sources.Play();
        }
        else
        {
            Debug.LogError("AudioClicp " + name + "   is no exit");
        }
    }

    //静音操作
    public void AudioSoucesVolumeChange()
    {
        // Applies the player's sound settings to all seven sources at once: when muted each volume
        // is 0, otherwise each gets AudioVolume, so 0.5 puts every channel at half volume.
        if (!player.AudioOpen)
        {
            UIAudioSources1.volume = 0;
            UIAudioSources2.volume = 0;
            UIAudioSources3.volume = 0;
            PlayerAudioSources.volume = 0;
            SceneBgmSources.volume = 0;
            Monster1Sources.volume = 0;
            Monster2Sources.volume = 0;
        }
        else
        {
            UIAudioSources1.volume = player.AudioVolume;
            UIAudioSources2.volume = player.AudioVolume;
            UIAudioSources3.volume = player.AudioVolume;
            PlayerAudioSources.volume = player.AudioVolume;
            SceneBgmSources.volume = player.AudioVolume;
            Monster1Sources.volume = player.AudioVolume;
            Monster2Sources.volume = player.AudioVolume;
        }
    }
}
