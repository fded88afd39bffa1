/*
 * Drives a level-select screen: Start locks every level slot, then unlocks the first totalLevels
 * of them. A level button saves its number as CurrentLevel and loads the matching Level scene,
 * Escape quits, and Back returns to build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
    public GameObject[] locks;
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        int totalLevels = PlayerPrefs.GetInt("totalLevels", 1);

        print("totalLevels = " + totalLevels);
        for (int i = 0; i < 10; i++)
        {
            locks[i].SetActive(true);
        }

        // With totalLevels 3, indices 0 to 2 unlock; the Length bound stops a value above the
        // array size from running past its end.
        for (int i = 0; i < totalLevels && i < locks.Length; i++)
        {
            locks[i].SetActive(false);
        }
    }
    public void levelBtnClick(int lvlNum)
    {
        Time.timeScale = 1;
        this.playClick();
        PlayerPrefs.SetInt("CurrentLevel", lvlNum);
        int CurLvl = PlayerPrefs.GetInt("CurrentLevel", lvlNum);

        print("CurrentLevel in LevelSelection = " + CurLvl);
        GameObject.Find("Loading").GetComponent<Image>().enabled = true;
        SceneManager.LoadScene("Level" + lvlNum);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

    }
    public void backBtnClick()
    {
        Time.timeScale = 1;
        this.playClick();
        SceneManager.LoadScene(1);
    }
    public void playClick()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            print("Sound is wroking.");
            GameObject.Find("Click").GetComponent<AudioSource>().Play();
        }
    }
}
