/*
 * Closes Panel and sets timeScale back to 1, either on click or on its own four seconds after the
 * object is enabled.
 */
using UnityEngine;

public class ShengJiButton : MonoBehaviour {
    public GameObject Panel;
    private void OnEnable() {
        // Cancelling first keeps repeated enables from stacking timers.
        CancelInvoke("AutoHide");
        Invoke("AutoHide", 4f);
    }

    public void Button() {
        Panel.SetActive(false);
        Time.timeScale = 1;
    }

    void AutoHide() {
        Button();
    }
}
