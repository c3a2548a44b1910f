/*
 * Steps the listed particle systems each frame by unscaled time, so Time.timeScale does not affect
 * them.
 */
using UnityEngine;

public class ParticleSystemPlay_UntimeScale : MonoBehaviour {

    [SerializeField]
    ParticleSystem[] ParticleSystems;
	void Update () {
        for (int i = 0; i < ParticleSystems.Length; i++)
        {
            ParticleSystems[i].Simulate(Time.unscaledDeltaTime, false,false);
        }
	}
}
