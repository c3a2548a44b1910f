/*
 * Toggles a skill camera, the player UI and two effect objects, and tweens the camera 5 units up
 * over 0.5 s or down over 0.1 s.
 */
using UnityEngine;
using DG.Tweening;
public class Skill_Canera : MonoBehaviour {
    public GameObject camera;
    public GameObject Player_UI;
    public GameObject skill4_3_1;
    public GameObject skill4_3_2;
    public void CloseCamera(bool bl) {
        camera.SetActive(bl);
    }

    public void CloseUI(bool bl) {
        Player_UI.SetActive(bl);
    }

    public void SetSkill4_3_1(bool bl) {
        skill4_3_1.SetActive(bl);
    }

    public void SetSkill4_3_2(bool bl) {
        skill4_3_2.SetActive(bl);
    }
    public void StarAction() {
        // The target height comes from the camera's position at the call, so a call during an
        // unfinished tween starts from that midway point.
        camera.transform.DOMoveY(camera.transform.position.y+5, 0.5f);
    }
    public void CtarAction() {
        camera.transform.DOMoveY(camera.transform.position.y - 5, 0.1f);
    }
}
