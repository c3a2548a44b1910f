/*
 * Plays a boss warning by scaling the image up over 0.3 s and shaking it for 3 s. When the shake
 * ends it hides the image, calls BattleManager.InfoBossMonster and starts the AI of the first
 * player object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class BossTishi : MonoBehaviour {

    public Image image;
    // Use this for initialization
    void Start () {
	
	}

    public void SetBossTishi()
    {
        Tweener tweener = image.transform.DOScale(new Vector3(1, 1, 1), 0.3f);
        tweener.onComplete = () => {
            Tweener tw = image.transform.DOShakePosition(3,new Vector3(10,5,5),10,90,false);
            tw.onComplete = () => {
                // Scaling to zero hides the image until the next call scales it up again.
                image.transform.localScale = Vector3.zero;
                BattleManager bm = BattleManager.GetInstance();
                bm.InfoBossMonster();
                ArrayList arr = bm.getPlayer();
                GameObject obj = (GameObject)arr[0];
                SoldierAI_Controller sac = obj.GetComponent<SoldierAI_Controller>();
                sac.RunAI();
            };
        };
        // The sound starts as soon as the method is called, while the tweens are still running.
        AudioMange.GetInstance.UIAudioSource1Play("BossShowTishi");
    }
}
