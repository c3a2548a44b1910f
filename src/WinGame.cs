/*
 * Ends the battle on victory, once per instance. WinGames points the camera at the player, closes
 * the bag, idles the player, hides the ShengJi panel and the gameplay UI. It then schedules the
 * Win animation and the reward popup. TanChuang opens the Win panel, grants up to three rewards
 * from the current level's row, records the achievement and saves. It also fills in the kill count
 * and time, then reveals the panel's content 1s later in UIshow. GetID and JianCeJiangli read the
 * item ID and count for each reward slot.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class WinGame : MonoBehaviour {

	private GameObject Gameui;
	private GameObject Winui;

	/// <summary>
	/// Cleared on the first WinGames call, so later calls do nothing.
	/// </summary>
	private bool ISFrist = true;

	void Start () {
		Gameui = GameObject.Find("Gameui_normal");
	}
		

	public void WinGames()
	{
		if(ISFrist){
			ISFrist = false;

			//让摄像机看向玩家
			BattleManager.GetInstance().ISCameraLookat_Win = true;

			//停止玩家与敌人继续游戏
			
			//关闭背包
			GameObject eventObject = GameObject.Find("Event");
			Skill_Button event_button = eventObject.GetComponent<Skill_Button>();
			event_button.CloseBeibao();
			
			//玩家停下
			GameObject PlayerOne = BattleManager.GetInstance().getPlayer()[0] as GameObject;
			PlayerOne.GetComponent<RoleAnimation>().ForceDo("Idle", true);//停下
			
			//关闭升级页面
			GameObject UI = GameObject.Find("UI");
			GameObject shengji =  UI.transform.Find("ShengJi").gameObject;
			shengji.SetActive(false);
			
			// These fire by their delays, not in the order written: WinAnimPlayer at 1s, ShengLi
			// at 1.5s, TanChuang at 4s. The first two both force Win, one finding the player by
			// tag and one through BattleManager.
			Invoke("TanChuang",4.0f);
			Invoke("ShengLi",1.5f);
			Invoke("WinAnimPlayer",1.0f);
			
			Gameui.SetActive(false);
		}
	}

	private void WinAnimPlayer()
	{
		GameObject.FindGameObjectWithTag("Player").
			GetComponent<RoleAnimation>().ForceDo("Win", true);
	}

	/// <summary>
	/// 胜利动画播放
	/// </summary>
	public void ShengLi()
	{
		
		GameObject PlayerOne = BattleManager.GetInstance().getPlayer()[0] as GameObject;
		PlayerOne.GetComponent<RoleAnimation>().ForceDo("Win", true);//胜利
	}

	/// <summary>
	/// 胜利弹出面板
	/// </summary>
	private void TanChuang()
	{
		Player playerinfo = Player.GetInstance();

		GameObject UI = GameObject.Find("UI");
		GameObject win = UI.transform.Find("Win").gameObject;
		win.SetActive(true);
		//奖励物品生成
		GameObject Item2 = win.transform.Find("GameObject/Item2").transform.Find("Image").gameObject;
		GameObject Item1 = win.transform.Find("GameObject/Item1").transform.Find("Image").gameObject;
		GameObject Item3 = win.transform.Find("GameObject/Item3").transform.Find("Image").gameObject;

		// Reward slot 1 fills UI Item2, slot 2 fills Item1 and slot 3 fills Item3. A zero count
		// hides that slot.
		int jiangli1 = JianCeJiangli (1);
		if (jiangli1 != 0) {
			//背包添加物品
			playerinfo.AddItem(GetID(1),jiangli1);

			string SpriteName = GetSpriteNames(GetID(1));

			string path0 = "Image/Item/" +  SpriteName;
			// The icon is loaded from Resources under Image/Item/. Trim removes whitespace only
			// from the ends of the whole path.
			Item2.GetComponent<Image>().overrideSprite = Resources.Load(path0.Trim(), typeof(Sprite)) as Sprite;
			win.transform.Find("GameObject/Item2").transform.Find("Text").GetComponent<Text>().text = jiangli1.ToString();
		} else {
			win.transform.Find("GameObject/Item2").gameObject.SetActive(false);
		}
		int jiangli2 = JianCeJiangli (2);
		if (jiangli2 != 0) {
			playerinfo.AddItem(GetID(2),jiangli2);
			
			string SpriteName = GetSpriteNames(GetID(2));
			
			string path0 = "Image/Item/" +  SpriteName;
			Item1.GetComponent<Image>().overrideSprite = Resources.Load(path0.Trim(), typeof(Sprite)) as Sprite;
			win.transform.Find("GameObject/Item1").transform.Find("Text").GetComponent<Text>().text = jiangli2.ToString();
		} else {
			win.transform.Find("GameObject/Item1").gameObject.SetActive(false);
		}
		int jiangli3 = JianCeJiangli (3);
		if (jiangli3 != 0) {
			playerinfo.AddItem(GetID(3),jiangli3);
			
			string SpriteName = GetSpriteNames(GetID(3));
			
			string path0 = "Image/Item/" +  SpriteName;
			Item3.GetComponent<Image>().overrideSprite = Resources.Load(path0.Trim(), typeof(Sprite)) as Sprite;
			win.transform.Find("GameObject/Item3").transform.Find("Text").GetComponent<Text>().text = jiangli3.ToString();
		} else {
			win.transform.Find("GameObject/Item3").gameObject.SetActive(false);
		}

		AudioMange.GetInstance.UIAudioSource2Play("Shengli",false);
		
		AudioMange.GetInstance.SceneBgmAudioSourceStop();
		
		//存储成就数据
		AchievementStatic.instance.Set( AchievementNamespace.AchievementType.Checkpoint,
		                               playerinfo.GuankaID );

		// For GuankaID 99 the back-to-level button is hidden.
		if(playerinfo.GuankaID==99){
			GameObject gobj = win.transform.Find("GameObject/BackGuanka_Button").gameObject;
			gobj.SetActive(false);
		}
		
		// 玩家存储数据
		Player.GetInstance().AchievementDataSave();
		
		win.transform.Find ("GameObject/MonsterKillNum").GetComponent<Text> ().text = BattleManager.GetInstance ().MonsterKillNum.ToString ();
		TimeSpan elapsed = DateTime.Now - BattleManager.GetInstance ().StartTime;
		win.transform.Find ("GameObject/Time").GetComponent<Text> ().text = ((int)elapsed.TotalSeconds/60) + "分" + ((int)elapsed.TotalSeconds%60) + "秒";
		
		// The inner content is hidden now and shown by UIshow 1s later, after the panel root is
		// active.
		Winui = win.transform.Find("GameObject").gameObject;
		Winui.SetActive(false);
		Invoke("UIshow", 1.0f);
	}

	private void UIshow()
	{
		Winui.SetActive(true);
		
		// The call with 8 happens only when BattleManager has this panel assigned.
		if(BattleManager.GetInstance().xinshoupanel != null)
		{
			BattleManager.GetInstance().xinshoupanel.Show(8);
		}
	}

	//通过id获取sprite名
	private string GetSpriteNames(int id)
	{
		Player playerinfo = Player.GetInstance();

		string spritename = string.Empty;

		// There is no break, so the last matching item wins; with no match the result is
		// string.Empty.
		for (int i = 0; i < playerinfo.itemDate.Length; i++)
		{
			if(playerinfo.itemDate[i].ID == id)
			{
				spritename = playerinfo.itemDate[i].ItemIcon;
			}
		}
		return spritename;
	}

	//获取到物品信息
	private int GetID(int type)
	{
		int id = 0;

		Player playerinfo = Player.GetInstance();

		// Scans exactly 99 rows, whatever the array's length, and the last row whose id equals
		// GuankaID decides. Any type other than 1 or 2 reads slot 3.
		for(int i = 0; i<99; i++)
		{
			if(playerinfo.guankadate[i].id == playerinfo.GuankaID)
			{
				if(type == 1)
				{
					id = playerinfo.guankadate[i].jiangli1;
				}
				else if(type == 2 )
				{
					id = playerinfo.guankadate[i].jiangli2;
				}
				else
				{
					id = playerinfo.guankadate[i].jiangli3;
				}
			}
		}
		
		return id;
	}

	/// <summary>
	/// 检测奖励是否有奖励
	/// </summary>
	/// <returns>
	/// 有奖励的话就返回奖励数,没有奖励就返回0
	/// </returns>
	/// <param name='type'>奖励类型</param>
	private int JianCeJiangli(int type)
	{
		int num = 0;

		Player playerinfo = Player.GetInstance();
		
		// Same scan as GetID. A count of 0 or less leaves num at 0, which TanChuang treats as no
		// reward.
		for(int i = 0; i<99; i++)
		{
			if(playerinfo.guankadate[i].id == playerinfo.GuankaID)
			{
				if(type == 1)
				{
					//当奖励不为0的话爱就读取
					if(playerinfo.guankadate[i].jiangli1Num > 0)
					{
						num = playerinfo.guankadate[i].jiangli1Num;
					}
				}
				else if(type == 2 )
				{
					if(playerinfo.guankadate[i].jiangli2Num > 0)
					{
						num = playerinfo.guankadate[i].jiangli2Num;
					}
				}
				else
				{
					if(playerinfo.guankadate[i].jiangli3Num > 0)
					{
						num = playerinfo.guankadate[i].jiangli3Num;
					}
				}
			}
		}


		return num;
	}
}
