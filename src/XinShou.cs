/*
 * Finds the scene object named BattleManger, calls KaishiGame on its BattleManager, then hides
 * this object.
 */
using UnityEngine;

public class XinShou : MonoBehaviour
{

    public void OnXinShou()
    {
        // The name must match exactly, or Find returns null and the next line throws.
        GameObject go_battle = GameObject.Find("BattleManger");
        BattleManager bm_battle = go_battle.GetComponent<BattleManager>();
        bm_battle.KaishiGame();
        gameObject.SetActive(false);
    }
    
}
