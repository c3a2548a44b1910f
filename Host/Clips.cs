using System.Collections.Generic;
using UnityEngine;

namespace GameHost
{
    /// <summary>The audio clips the code asks for by name (AudioClicpSouces), one asset each.</summary>
    public static class Clips
    {
        public static readonly string[] Names =
        {
            "UI", "Game", "BtnClick_Normal", "GameStart",
            "1001Show", "1002Show", "1003Show", "1004Show", "1005Show",
            "BossShowTishi", "Shouji", "PlayerLV", "JueSeLevelUP", "Shengli", "Shibai",
            "skill1_1", "skill1_2", "skill1_3", "skill2_1", "skill2_2", "skill2_3",
            "skill3_1", "skill3_2", "skill3_3", "skill4_1", "skill4_2", "skill4_3",
            "skill5_1", "skill5_2", "skill5_3", "Skill4",
        };

        static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

        /// <summary>The clip asset of that name (made once; clips are assets outside every scene).</summary>
        public static AudioClip Get(string name)
        {
            AudioClip c;
            if (!clips.TryGetValue(name, out c) || c == null)
            {
                c = new AudioClip(name);
                clips[name] = c;
            }
            return c;
        }

        public static AudioClip[] All()
        {
            AudioClip[] all = new AudioClip[Names.Length];
            for (int i = 0; i < Names.Length; i++) all[i] = Get(Names[i]);
            return all;
        }

        /// <summary>count clips named prefix0..prefix(count-1) (a hero's voice set for Music).</summary>
        public static AudioClip[] Set(string prefix, int count)
        {
            AudioClip[] a = new AudioClip[count];
            for (int i = 0; i < count; i++) a[i] = Get(prefix + i);
            return a;
        }
    }
}
