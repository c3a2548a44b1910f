/*
 * Plays a timed transition on close. It shows the Texiao object under UI and hides Di. It then
 * refreshes the level view after 1.3 s, shows StartBtn after 1.7 s and hides Texiao after 2 s.
 */
using UnityEngine;

public class CloseYun : MonoBehaviour
{
    public GameObject StartBtn;

    public void OnClose()
    {
        GameObject go = GameObject.Find("UI");
        GameObject t = go.transform.Find("Texiao").gameObject;
        t.SetActive(true);

        GameObject zuo = go.transform.Find("Di").gameObject;
        zuo.SetActive(false);

        // Invoke looks methods up by their string names, so renaming CloseTX, UpDateUI or
        // StartBtnShow makes these calls do nothing.
        Invoke("CloseTX", 2.00f);

        Invoke("UpDateUI", 1.30F);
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

    void StartBtnShow()
    {
        // StartBtn may be left unassigned, in which case no button is shown.
        if (StartBtn != null)
        {
            StartBtn.SetActive(true);
        }
    }
}
