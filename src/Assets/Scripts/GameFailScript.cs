/*
 * Drives the level-failed dialog: Start shows the points stored under coinText, Restart reloads
 * the current scene, and Home shows an ad if one is ready, then loads MainMenu; both buttons put
 * timeScale back to 1 first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class GameFailScript : MonoBehaviour
{
    public Text coinText;
    // Use this for initialization
    void Start()
    {
        // With no saved key this reads 0, so the text shows 0+.
        int userCash = PlayerPrefs.GetInt("coinText");
        coinText.text = userCash + "+";
    }

    public void RestartButtonClicked()
    {
        playClick();
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void HomeButtonClicked()
    {
        playClick();
        if (Advertisement.IsReady())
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
