/*
 * Plays named clips on one assigned AudioSource after looking them up in AudioClicpSouces. Start
 * applies the player's mute flag or volume to that source once.
 */
using DG.Tweening;
using UnityEngine;
/// <summary>
/// 音乐控制脚本
/// </summary>
public class AudioTool : MonoBehaviour {
    
    //音频源
    public AudioSource audiosoucre;
    //数据
    Player player;
    void Start()
    {
        player = Player.GetInstance();
        AudioSoucesVolumeChange();
    }
    //播放
    public void Play(string name)
    {
        AudioClip clip = AudioClicpSouces.GetInstance.GetAudioClip(name);
        if (clip != null)
        {
            // Stopping first restarts the source with the new clip even if another clip was still
            // playing.
            audiosoucre.Stop();
            audiosoucre.clip = clip;
            audiosoucre.Play();
        }
        else
        {
            Debug.LogError("AudioClicp " + name + "   is no exit");
        }
    }
    //音频设置
    void AudioSoucesVolumeChange()
    {
        if (!player.AudioOpen)
        {
            audiosoucre.volume = 0;
        }
        else
        {
            audiosoucre.volume = player.AudioVolume;
        }
    }
   
}
