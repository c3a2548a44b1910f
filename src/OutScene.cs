/*
 * Plays the start sound and loads the scene named by name; SetLoading separately stores
 * LoadingName on Player.
 */
using UnityEngine;

public class OutScene : MonoBehaviour {

    public string name;
    public string LoadingName;
	
    //跳转场景
	public void OutScenes()
    {
        AudioMange.GetInstance.UIAudioSource1Play("GameStart");
        Application.LoadLevel(name);
    }

    //设置跳转场景名
    public void SetLoading()
    {
        Player.GetInstance().loadingname = LoadingName;
    }
}
