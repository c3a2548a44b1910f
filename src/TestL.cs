/*
 * At start, pulls each listed particle system's start delay earlier by time; for example, delay
 * 1.5 and time 0.5 give 1.0.
 */
using UnityEngine;

public class TestL : MonoBehaviour {
    public ParticleSystem[] lizi;
    public float time;
	void Start () {
	
        for(int i = 0; i < lizi.Length; i++) {
            lizi[i].startDelay -= time;
        }
	}
}
