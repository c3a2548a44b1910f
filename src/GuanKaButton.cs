/*
 * Handles clicks on one level button of the level map. The map sets the level id and the unlock
 * flag through SetID and SetOR. A click on an unlocked button records guankaID as the player's
 * UpGuankaID. It then runs the same timed effect sequence as the close transition, refreshing the
 * level view and revealing the start button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core;

public class GuanKaButton : MonoBehaviour
{
    public int guankaID;
    public bool or;
    public GameObject StartBtn;
    public void OnGuanka()
    {
        // Buttons created with SetOR(false) ignore clicks completely, with no effect and no
        // selection.
        if (!or) return;

        GameObject go = GameObject.Find("UI");
        GameObject t = go.transform.Find("Texiao").gameObject;
        t.SetActive(true);

        GameObject zuo = go.transform.Find("Di").gameObject;
        zuo.SetActive(false);

        //选择关卡
        Player.GetInstance().UpGuankaID = guankaID;
        
        // The delays set the order independently of the call order: view refresh at 1.3 s, start
        // button at 1.7 s, effect hidden at 2 s.
        Invoke("CloseTX", 2.00f);

        Invoke("UpDateUI", 1.30F);



        if (StartBtn == null)
        {
            // Falls back to the object at Image/Button under UI; if that path is missing, Find
            // returns null and reading gameObject throws.
            StartBtn = go.transform.Find("Image/Button").gameObject;
        }
        Invoke("StartBtnShow", 1.70F);
        
    } 


    void UpDateUI()
    {
        GameObject o = GameObject.Find("InitGuanKa");
        InitGuanKaRole initGuanKaRole = o.GetComponent<InitGuanKaRole>();
        initGuanKaRole.SetGuanka(); 

}
    void CloseTX()
    {
        GameObject go = GameObject.Find("UI");
        GameObject t = go.transform.Find("Texiao").gameObject;
        t.SetActive(false);
    }

    public void SetID(int id)
    {
        guankaID = id;
    }

    public void SetOR(bool type)
    {
        or = type;
    }

    void StartBtnShow()
    {
        if (StartBtn != null)
        {
            StartBtn.SetActive(true);
        }
    }

}
