/*
 * Handles the level-complete dialog buttons: Next raises the saved CurrentLevel and loads that
 * level, and Home shows an ad if one is ready before going to MainMenu; both put timeScale back to
 * 1.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameCompleteScript : MonoBehaviour
{
    public void NextButtonClicked()
    {
        playClick();
        Time.timeScale = 1;
        int lvl = PlayerPrefs.GetInt("CurrentLevel", 1);
        lvl++;
        PlayerPrefs.SetInt("CurrentLevel", lvl);

        // For example, CurrentLevel 10 becomes 11, which fails this check and loads MainMenu,
        // while 11 stays stored.
        if(lvl <= 10)
        {
            Application.LoadLevel("Level" + (lvl));
        }
        else
        {
            Application.LoadLevel("MainMenu");
        }
          
    }

    public void HomeButtonClicked()
    {
        playClick();
        if(Advertisement.IsReady())
        {
             Advertisement.Show();
        }
        Time.timeScale = 1;
        BGScript.BGG = true;
        Application.LoadLevel("MainMenu");
    }

    void playClick()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            print("Sound is wroking.");
            GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        }
    }
}
