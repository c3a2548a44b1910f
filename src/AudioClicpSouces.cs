/*
 * Holds an inspector-filled array of clips and finds one by name through a static instance that
 * Awake sets, so lookups only work once this object has woken.
 */
using UnityEngine;

public class AudioClicpSouces : MonoBehaviour
{
    public static AudioClicpSouces GetInstance
    {
        get { return instance; }
    }
    public AudioClip[] AudioClips;

    static AudioClicpSouces instance;
    void Awake()
    {
        instance = this;
    }
    //通过名称获得音频文件
    public AudioClip GetAudioClip(string name)
    {
        for(int i = 0;i<AudioClips.Length;i++)
        {
            // Linear scan where the first clip with a matching name wins; a name with no match
            // returns null.
            if (AudioClips[i].name.Equals(name))
            {
                return AudioClips[i];
            }
        }
        return null;
    }
}
