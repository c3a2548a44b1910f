/*
 * Ends the battle on defeat. OnLoseGame closes the bag through Skill_Button on "Event" and forces
 * the first player into Death. It then stops this object's AI controller, and idles and stops
 * every monster in this object's AOI list. Finally it hides the gameplay UI, stops the background
 * music, and schedules UiShow at 2s and the time freeze at 2.2s. UiShow opens the Lose panel,
 * saves achievement data and fills in the kill count and elapsed time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class LoseGame : MonoBehaviour {

	/// <summary>
	/// Read from this object's AOI in OnLoseGame; its list holds the enemies that are stopped.
	/// </summary>
	private BattleEntityAOI aoi;
	private SoldierAI_Controller controller;
	private GameObject Gameui;
	
	void Start () {
		// Cached here; OnLoseGame depends on Start having run.
		controller = GetComponent<SoldierAI_Controller>();
		Gameui = GameObject.Find("Gameui_normal");
	}
	
	public void OnLoseGame()
	{
		//停止玩家与敌人继续游戏

		//关闭背包
		GameObject eventObject = GameObject.Find("Event");
		Skill_Button event_button = eventObject.GetComponent<Skill_Button>();
		event_button.CloseBeibao();

		//玩家停下
		GameObject PlayerOne = BattleManager.GetInstance().getPlayer()[0] as GameObject;
		PlayerOne.GetComponent<RoleAnimation>().ForceDo("Death", true);//死亡
		controller.StopAI();
		
		//怪物停下
		aoi = GetComponent<BattleEntityAOI>();
		ArrayList list = aoi.GetAOIList();
		for(int i = 0; i < list.Count;i++){
			GameObject MonsterObj = list[i] as GameObject;
			// Entries that are not GameObjects, or that have been destroyed, compare equal to null
			// and are skipped.
			if( MonsterObj != null )
			{
				SoldierAI_Controller ai_controller = MonsterObj.GetComponent<SoldierAI_Controller>();
				RoleAnimation anim = MonsterObj.GetComponent<RoleAnimation>();
				anim.ForceDo("Idle", true);//停下
				ai_controller.StopAI();
			}
		}

		Player.GetInstance().skillRole = false;
		
		//打开失败面板
		Invoke("UiShow", 2.0f);
		// Invoke runs on scaled time, so the freeze is scheduled after UiShow. Once timeScale is
		// 0, pending invokes would not fire.
		Invoke("StopAllAi",2.2f);
		Gameui.SetActive(false);
		AudioMange.GetInstance.SceneBgmAudioSourceStop();
	}
	
	private void StopAllAi()
	{
		Time.timeScale = 0;
	}
	
	private void UiShow()
	{
		//打开UI界面
		AudioMange.GetInstance.UIAudioSource1Play("Shibai");
		GameObject UI = GameObject.Find("UI");
		GameObject Lose = UI.transform.Find("Lose").gameObject;
		Lose.SetActive(true);
		Player.GetInstance().AchievementDataSave();
		Lose.transform.Find("MonsterKillNum").GetComponent<Text>().text = BattleManager.GetInstance().MonsterKillNum.ToString();
		TimeSpan elapsed = DateTime.Now - BattleManager.GetInstance().StartTime;
		// Uses whole elapsed seconds: 125.7s becomes 125, shown as 2分5秒.
		Lose.transform.Find("Time").GetComponent<Text>().text = ((int)elapsed.TotalSeconds/60) + "分" + ((int)elapsed.TotalSeconds%60) + "秒";
	}
}
