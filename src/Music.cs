/*
 * Plays one clip at a time on the single movAudio source. Each method swaps in a clip and restarts
 * playback, cutting off whatever was playing. The clip comes by index from one of five arrays, or
 * is the fixed run clip.
 */
using UnityEngine;


public class Music : MonoBehaviour {
    public AudioSource movAudio;
    public AudioClip[] role1;
    public AudioClip[] role2;
    public AudioClip[] role3;
    public AudioClip[] role4;
    public AudioClip[] role5;
    public AudioClip run;

    /// <summary>
    /// type must be a valid index into role1. SetMusic2 to SetMusic5 work the same way on role2 to
    /// role5.
    /// </summary>
    public void SetMusic1(int type) {
        movAudio.clip = role1[type];
        movAudio.Play();
    }

    public void SetMusic2(int type) {
        movAudio.clip = role2[type];
        movAudio.Play();
    }

    public void SetMusic3(int type) {
        movAudio.clip = role3[type];
        movAudio.Play();
    }
    public void SetMusic4(int type) {
        movAudio.clip = role4[type];
        movAudio.Play();
    }
    public void SetMusic5(int type) {
        movAudio.clip = role5[type];
        movAudio.Play();
    }
    public void Setrun() {
        movAudio.clip = run;
        movAudio.Play();
    }


    public void SetStop() {
        movAudio.Stop();
    }
}
