/*
 * Opens or closes the _object popup. When StartBtn is assigned, it is hidden while the popup is
 * open and shown again on close.
 */
using UnityEngine;

public class TanChuang : MonoBehaviour {
    public GameObject _object;
    public GameObject StartBtn;

    public void OnOpenPanel() {
        _object.SetActive(true);
        if (StartBtn != null) {
            StartBtn.SetActive(false);
        }
    }

    public void OnClosePanel() {
        _object.SetActive(false);
        if (StartBtn != null) {
            StartBtn.SetActive(true);
        }
    }

}
