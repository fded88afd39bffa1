/*
 * Another level-select screen. It unlocks the first totalLevels lock overlays, and a level button
 * takes an index counted from 0, saves it counted from 1 as CurrentLevel, loads that Level scene
 * and asks for an interstitial; Back goes to BusSelection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class LevelSelectionScript : MonoBehaviour
{
    public GameObject[] locks;

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        int totalLevels = PlayerPrefs.GetInt("totalLevels", 1);
        for (int i = 0; i < 10; i++)
        {
            locks[i].SetActive(true);
        }

        // Slots at or past totalLevels stay locked from the loop above.
        for (int i = 0; i < totalLevels && i < locks.Length; i++)
        {
            locks[i].SetActive(false);
        }
    }

    public void LevelButtonClicked(int level)
    {
        playClick();
        // Button indices start at 0, so index 0 stores 1 and loads Level1.
        PlayerPrefs.SetInt("CurrentLevel", level + 1);
        int CurLvl = PlayerPrefs.GetInt("CurrentLevel", 1);
        Application.LoadLevel("Level" + CurLvl);
        GameObject.Find("Loading").GetComponent<Image>().enabled = true;
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
    }

    public void BackButtonClicked()
    {
        playClick();
        BGScript.BGG = true;
        Application.LoadLevel("BusSelection");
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
