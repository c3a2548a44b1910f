/*
 * Starts the level the player last picked: it makes UpGuankaID the current level, stores that
 * level's name for the loading scene and loads the scene named Loading.
 */
using UnityEngine;

public class GoGame : MonoBehaviour
{
  
    public void OnGame()
    {
        Player.GetInstance().SetGuankaID(Player.GetInstance().UpGuankaID);
        string loadingname = GetGuankaName(Player.GetInstance().UpGuankaID);
        Player.GetInstance().loadingname = loadingname;
        Application.LoadLevel("Loading");
    }

    string GetGuankaName(int id)
    {
        Player player = Player.GetInstance();
        string s = string.Empty;
        // Exactly 99 guankadate entries are scanned without breaking, so the last match wins and
        // an unknown id returns an empty string.
        for (int i = 0; i < 99; i++)
        {
            if (id == player.guankadate[i].id)
            {
                s = player.guankadate[i].guankaName;
            }
        }

        return s;
    }
}
