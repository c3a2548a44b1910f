/*
 * Runs a dash skill: when Player.skill1 is true, OnSkill plays "skill1" on the first battle
 * player, stops its AI, shrinks its nav agent to zero and tweens it to the test target's position
 * over one second; RunAi restores the agent and AI three seconds later. skill1 stays false in
 * between, so further calls do nothing until RunAi runs.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Skill_test : Skill
{
    public float skillTime = 0f;
    private RoleAnimation anim;
    private BattleEntityAOI aoi;
    private OnTestPosition test;
    private SoldierAI_Attack attack;
    private SoldierAI_Controller controller;
    private UnityEngine.NavMeshAgent nav;
    public void OnSkill(string name)
    {
        if (Player.GetInstance().skill1)
        {
            GameObject player = BattleManager.GetInstance().getPlayer()[0] as GameObject;
            anim = player.GetComponent<RoleAnimation>();
            aoi = player.GetComponent<BattleEntityAOI>();
            test = player.GetComponent<OnTestPosition>();
            controller = player.GetComponent<SoldierAI_Controller>();
            nav = player.GetComponent<UnityEngine.NavMeshAgent>();
            anim.ForceDo("skill1", true);
            GameObject mTest = test.Gettest();
            Invoke("RunAi", 3);

            Player.GetInstance().skill1 = false;
            Tweener tweener = player.transform.DOMove(new Vector3(mTest.transform.position.x, mTest.transform.position.y, mTest.transform.position.z), 1);
            tweener.SetEase(Ease.Linear);
            tweener.onComplete = delegate ()
            {
                Debug.Log("移动完毕事件");
            };
            controller.StopAI();
            nav.radius = 0;
            nav.height = 0;
        }
    }
    private void Sethure()
    {
    }
    void RunAi()
    {
        // Fixed values are restored, not whatever the agent had before OnSkill zeroed them.
        nav.radius = 0.5f;
        nav.height = 1;
        controller.RunAI();
        Player.GetInstance().skill1 = true;
    }
}
