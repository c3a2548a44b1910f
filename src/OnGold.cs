/*
 * Grants the rewards for a kill. OnGoldDown ignores its argument and runs MoveGold 0.1s later.
 * MoveGold reads the gold and exp for the current GuankaID from the monster table and adds the exp
 * to the current role. On a role level-up it plays the effect and sound, fills the player's health
 * and refreshes its bar through HpSoldier. It then adds the gold, refreshes the UI and applies the
 * same exp through AddExp, which can open the ShengJi panel; CloseShengji hides that panel 2s
 * later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OnGold : MonoBehaviour {


	public GameObject _gen;  //初始化容器
	public GameObject _gold;  //金币预制体容器
	private ArrayList list; //存储金币容器
	private Vector3 position; //记录结束时坐标
	
	public void OnGoldDown( Transform form ) 
	{


		Invoke ("MoveGold", 0.1f);
	}
	
	private void MoveGold()
	{
		Player playerinfo = Player.GetInstance();
				
		int gold = 0;
		int exp = 0;
		// The first matching row wins. With no match, gold and exp stay 0 and the rest still runs.
		for(int j = 0; j < playerinfo.monsterdate.Length;j++)
		{
			if(playerinfo.monsterdate[j].GuankaID == playerinfo.GuankaID)
			{
				gold = playerinfo.monsterdate[j].XiaoGold;
				exp = playerinfo.monsterdate[j].XiaoExp;
				break;
			}
		}

		// Maps the role ID to an index: 1003 gives 2.
		int index = (playerinfo.player_roleID-1001);

		BattleManager battleMInfo = BattleManager.GetInstance ();
		ArrayList playerlist = battleMInfo.getPlayer ();
		GameObject roleObj = playerlist [0] as GameObject;
		
		//增加主角経験
		bool shengji = playerinfo.AddWLWExp (index,exp);

		if (shengji == true) {
			GameObject shengjieffect = roleObj.transform.Find ("shengji_effect").gameObject;
			// Turning the object off and on again makes it replay even if it is still active from
			// an earlier level-up.
			shengjieffect.SetActive (false);
			shengjieffect.SetActive (true);
			AudioMange.GetInstance.UIAudioSource1Play ("PlayerLV");
			roleObj.GetComponent <OnTestPosition>().OnUpLv();

			//主角升级时加满血
			GameObject playerObj = BattleManager.GetInstance().getPlayer()[0] as GameObject;//创建玩家
			Soldier playerSoldier = playerObj.GetComponent<Soldier>();
			playerSoldier.life = playerSoldier.MaxLife;
			HpSoldier playerHpSoldier = playerObj.GetComponent<HpSoldier>();
			playerHpSoldier.SetHpScale ();

			AudioMange.GetInstance.PlayerAudioSourcePlay("JueSeLevelUP", false);
		}
			
		//获得金币
		playerinfo.AddGold (gold);
		GameObject Init = GameObject.Find ("InitDate");
		InfoGameDate infogamedate = Init.GetComponent<InfoGameDate>();
		//ui上页面刷新
		infogamedate.UpUIGold ();
		infogamedate.UpUIJingYan ();

		// The same exp is applied twice: once to the role through AddWLWExp, and once here.
		bool shengji1 = playerinfo.AddExp (exp);

		//升级机制
		if (shengji1 == true) {
			GameObject UI = GameObject.Find("UI");
			GameObject shengjiPanel =  UI.transform.Find("ShengJi").gameObject;
			shengjiPanel.SetActive(true);
			// The panel shows player_lv minus one as the old level next to the new one.
			shengjiPanel.transform.Find("Min").gameObject.GetComponent<Text>().text =  (playerinfo.player_lv -1).ToString();
			shengjiPanel.transform.Find("Max").gameObject.GetComponent<Text>().text = playerinfo.player_lv.ToString();
			AudioMange.GetInstance.UIAudioSource1Play("PlayerLV");
			Invoke("CloseShengji",2.0f);
		}

		//战斗后取值
		playerinfo.MoniExp += exp;
		playerinfo.MoniGold += gold;
	}

	private void CloseShengji()
	{
		GameObject UI = GameObject.Find("UI");
		GameObject shengji = UI.transform.Find("ShengJi").gameObject;
		shengji.SetActive(false);
	}

	private int GetRand(int min ,int max)
	{
		// 随机生成数的范围，范围为设置的GetRand的值
		return UnityEngine.Random.Range(min,max);
	}
}
