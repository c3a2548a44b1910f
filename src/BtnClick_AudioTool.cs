/*
 * Plays the BtnClick_Normal clip on AudioMange's first UI channel, for button events.
 */
using UnityEngine;

public class BtnClick_AudioTool : MonoBehaviour {
    
    //正常点击音效
    public void BtnClick_Normal()
    {
        AudioMange.GetInstance.UIAudioSource1Play("BtnClick_Normal");
    }
}
