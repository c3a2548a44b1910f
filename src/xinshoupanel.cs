/*
 * Drives a step-by-step tutorial made of the overlay panels in xinshous. When the player's
 * Xinshou1 flag is set, Start destroys every panel and this object. Otherwise it records which
 * step indexes are still unshown and opens step 0 if Xinshou is set. Show and Show1 open a step at
 * most once, behind Mask. Hide closes the step, and in a fight scene it chains steps 3 to 7
 * through timed Invoke calls while holding the Player-tagged unit still. The chain ends with
 * SetXinShou(1) and a switch back to chase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class xinshoupanel : MonoBehaviour
{

    public GameObject[] xinshous;

    private Player player;

    public GameObject Mask;

    /// <summary>
    /// Holds the indexes not yet shown; removing an index when its step opens is what makes each
    /// step one-time.
    /// </summary>
    private List<int> xinshousindexs;

    public GameObject ShengJiUIl;

    /// <summary>
    /// 标示是否是在战斗中
    /// </summary>
    public bool ISFightScene;


    void Start()
    {
        player = Player.GetInstance();

        // On this path BattleManager's reference to the panel is cleared before DestroyImmediate
        // removes it, and xinshousindexs is never built.
        if (player.Xinshou1)
        {
            for (int i = 0; i < xinshous.Length; i++)
            {
                Destroy(xinshous[i]);

            }
            if (ISFightScene)
            {
                BattleManager.GetInstance().xinshoupanel = null;
            }
            DestroyImmediate(gameObject);


        }
        else
        {


            xinshousindexs = new List<int>();
            for (int i = 0; i < xinshous.Length; i++)
            {
                xinshousindexs.Add(i);
            }



            if (player.Xinshou)
            {
                // Step 0 opens with timeScale 1, so the game keeps running beneath it.
                Show1(0,1);
            }







        }

    }

    /// <summary>
    /// Works like Show, except the caller chooses Time.timeScale; the default of 0 pauses the game
    /// the same way Show does. An index that was already shown, or was never in the list, does
    /// nothing.
    /// </summary>
    public void Show1(int index,float TimeScale = 0)
    {
        if (xinshousindexs.Contains(index))
        {
            xinshousindexs.Remove(index);
            Mask.SetActive(true);
            Time.timeScale = TimeScale;
            xinshous[index].SetActive(true);
            if (ShengJiUIl != null && ShengJiUIl.activeInHierarchy)
            {
                ShengJiUIl.SetActive(false);
            }
        }
    }
    public void Show(int index)
    {
        if (xinshousindexs.Contains(index))
        {
            xinshousindexs.Remove(index);
            Mask.SetActive(true);
            Time.timeScale = 0;
            xinshous[index].SetActive(true);
            if (ShengJiUIl != null && ShengJiUIl.activeInHierarchy)
            {
                ShengJiUIl.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Always drops the mask and restores timeScale to 1 first. Fight steps 3 to 6 then raise the
    /// mask again at once, so it stays up through the half-second gap before the next step.
    /// </summary>
    public void Hide(int index)
    {

        xinshous[index].SetActive(false);
        Mask.SetActive(false);
        Time.timeScale = 1;

        if (ISFightScene)
        {
            switch (index)
            {
                case 3:
                    Mask.SetActive(true);
                    if (ShengJiUIl != null && ShengJiUIl.activeInHierarchy)
                    {
                        ShengJiUIl.SetActive(false);
                    }

                    // Each line searches for the Player tag again. The unit is switched to IDLE,
                    // its idle logic is stopped and its NavMeshAgent is halted, so it stands still
                    // while the next step waits.
                    GameObject.FindGameObjectWithTag("Player").GetComponent<SoldierAI_Controller>().ChangeAI(SoldierAI_Controller.TRYAI.IDLE);
                    GameObject.FindGameObjectWithTag("Player").GetComponent<SoldierAI_IDLE>().StopThinking();
                    GameObject.FindGameObjectWithTag("Player").GetComponent<UnityEngine.NavMeshAgent>().Stop();
                    // Invoke counts scaled time, which advances because timeScale was just set to
                    // 1. The method-name strings must match exactly, including xinsho6 and
                    // xinsho7, or the chain stops without any compile error.
                    Invoke("xinshou4", 0.5f);
                    break;
                case 4:
                    Mask.SetActive(true);
                    GameObject.FindGameObjectWithTag("Player").GetComponent<SoldierAI_Controller>().ChangeAI(SoldierAI_Controller.TRYAI.IDLE);
                    GameObject.FindGameObjectWithTag("Player").GetComponent<SoldierAI_IDLE>().StopThinking();
                    GameObject.FindGameObjectWithTag("Player").GetComponent<UnityEngine.NavMeshAgent>().Stop();
                    if (ShengJiUIl != null && ShengJiUIl.activeInHierarchy)
                    {
                        ShengJiUIl.SetActive(false);
                    }
                    Invoke("xinshou5", 0.5f);
                    break;
                case 5:
                    Mask.SetActive(true);
                    if (ShengJiUIl != null && ShengJiUIl.activeInHierarchy)
                    {
                        ShengJiUIl.SetActive(false);
                    }
                    GameObject.FindGameObjectWithTag("Player").GetComponent<SoldierAI_Controller>().ChangeAI(SoldierAI_Controller.TRYAI.IDLE);
                    GameObject.FindGameObjectWithTag("Player").GetComponent<SoldierAI_IDLE>().StopThinking();
                    GameObject.FindGameObjectWithTag("Player").GetComponent<UnityEngine.NavMeshAgent>().Stop();
                    Invoke("xinsho6", 0.5f);
                    break;
                case 6:
                    Mask.SetActive(true);
                    if (ShengJiUIl != null && ShengJiUIl.activeInHierarchy)
                    {
                        ShengJiUIl.SetActive(false);
                    }
                    Invoke("xinsho7", 0.5f);
                    break;
                case 7:

                    // Last fight step: records tutorial state 1 and sets the unit back to CHASE.
                    player.SetXinShou(1);
                    GameObject.FindGameObjectWithTag("Player").GetComponent<SoldierAI_Controller>().ChangeAI(SoldierAI_Controller.TRYAI.CHASE);
                    break;
                default:
                    break;
            }

        }
        else
        {
            // Outside a fight, closing step 1 records tutorial state 2.
            if (index == 1)
            {

                player.SetXinShou(2);


            }
        }
    }

    public void xinshou2()
    {
        Show1(1,1);
    }

    /// <summary>
    /// 显示第4个界面
    /// </summary>
	private void xinshou4()
    {
        Show(4);


    }

    /// <summary>
    /// 显示第5个界面
    /// </summary>
    private void xinshou5()
    {
        Show(5);

    }

    private void xinsho6()
    {
        Show(6);
    }

    private void xinsho7()
    {
        Show(7);
    }

    /// <summary>
    /// Passes the given state straight to player.SetXinShou; the fight chain uses state 1 and the
    /// non-fight path uses state 2.
    /// </summary>
    public void XinshouFinish(int index)
    {
        player.SetXinShou(index);
    }




}
