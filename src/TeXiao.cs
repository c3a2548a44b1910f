/*
 * Wraps the ParticleSystem on the same GameObject. It is fetched in Start, so calls made before
 * Start find no system.
 */
using UnityEngine;

public class TeXiao : MonoBehaviour {
    private ParticleSystem system;
    void Start () {
        system = GetComponent<ParticleSystem>();
    }
    public void PlayTX() {
        system.Play();
    }

    public void PauseTX() {
        system.Pause();
    }

    public void StopTX() {
        system.Stop();
    }
}
