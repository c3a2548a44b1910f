/*
 * Plays the current hero's voice clip and intro movie, then starts loading the "test" scene; the
 * hero's role ID picks the entry from both the clip array and the movie list.
 */
using UnityEngine;
using System.Collections;

public class MovieTest : MonoBehaviour {
    public AudioSource movAudio;
    public AudioClip[] clip;
    public Renderer rend;

    string[] movies = new string[5];

	private void Start () {
        // Hero IDs start at 1001, so clip and movies must be ordered by ID.
        int index = Player.GetInstance().player_roleID - 1001;
        movAudio.clip = clip[index];
        movAudio.Play();
        // Slot order is not file-name order: for example, role 1003 gives index 2 and plays
        // "2101.mp4".
        movies[0] = "1101.mp4";
        movies[1] = "3101.mp4";
        movies[2] = "2101.mp4";
        movies[3] = "4101.mp4";
        movies[4] = "5101.mp4";
        Handheld.PlayFullScreenMovie(movies[index], Color.black, FullScreenMovieControlMode.CancelOnInput);
        // The next scene is requested as soon as the movie call returns.
        Application.LoadLevelAsync("test");
    }

    void OutScene() {
        Resources.UnloadUnusedAssets();
        Application.LoadLevel("test");
    }

    IEnumerator playMovice()
    {
        Handheld.PlayFullScreenMovie("logo_video.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        Debug.Log("Play Movice is finish !!!");
    }
}
