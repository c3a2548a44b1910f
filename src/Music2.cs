/*
 * Plays the clip at index type from music2 on movAudio, replacing the current clip.
 */
using UnityEngine;

public class Music2 : MonoBehaviour {
    public AudioSource movAudio;
    public AudioClip[] music2;

    public void SetMusic(int type) {
        movAudio.clip = music2[type];
        movAudio.Play();
    }
}
