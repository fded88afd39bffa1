/*
 * Runs one gameplay scene. Awake shows only the player bus chosen by SelectedBus, instantiates the
 * level prefab that matches the scene's build index, and clears the per-run coin key; Start
 * applies the sound setting and fills the timer. Once isGameStarted is set, Update counts
 * LevelTime down and calls ShowGameOver at zero. Both endings play a sound and animations, then
 * chain Invoke calls: a one-second result banner, a two-second wait screen, an interstitial, and
 * 0.7 seconds later the result dialog with time frozen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameplayScript : MonoBehaviour
{

    public GameObject[] GameButtons;
    /// <summary>
    /// Static, so ObjectiveDialogScript and other scripts can flip these flags without a reference;
    /// Start clears both each time a level scene loads.
    /// </summary>
    public static bool isGameStarted;
    public static bool isGameComplete;
    private int currentBus = 1;
    public GameObject[] Player;
    public GameObject[] failanim;
    public GameObject[] companim;

    public Text coinText;

    public Text TimeText;
    public float LevelTime;
    private float currentTime;

    public GameObject GameCompleteDialog;
    public GameObject GameFailDialog;

    public GameObject gameSounds, gameComplete, gameFail, plzWait;

    void Awake()
    {
        this.enabled = true;

        // Deleting the key keeps any coinText value left from an earlier run out of this run's
        // AddCash total.
        PlayerPrefs.DeleteKey("coinText");

        int sceneIndex = SceneManager.GetActiveScene().buildIndex;
        print("Index in gameplay =" + sceneIndex);
        // SelectedBus is treated as counting from 1: a value of 2 turns on Player[1] after every
        // entry has been turned off.
        int num = PlayerPrefs.GetInt("SelectedBus", 0);

        print("num = " + num);

        for (int i = 0; i < Player.Length; i++)
        {
            Player[i].SetActive(false);
        }
        Player[num - 1].SetActive(true);

        // Build indices 3 to 12 map to the Resources prefabs Level-1 to Level-10; any other index
        // loads no level prefab.
        if (sceneIndex == 3)
        {
            Instantiate(Resources.Load("Level-1", typeof(GameObject)));
        }
        else if (sceneIndex == 4)
        {
            Instantiate(Resources.Load("Level-2", typeof(GameObject)));
        }
        else if (sceneIndex == 5)
        {
            Instantiate(Resources.Load("Level-3", typeof(GameObject)));
        }
        else if (sceneIndex == 6)
        {
            Instantiate(Resources.Load("Level-4", typeof(GameObject)));
        }
        else if (sceneIndex == 7)
        {
            Instantiate(Resources.Load("Level-5", typeof(GameObject)));
        }
        else if (sceneIndex == 8)
        {
            Instantiate(Resources.Load("Level-6", typeof(GameObject)));
        }
        else if (sceneIndex == 9)
        {
            Instantiate(Resources.Load("Level-7", typeof(GameObject)));
        }
        else if (sceneIndex == 10)
        {
            Instantiate(Resources.Load("Level-8", typeof(GameObject)));
        }
        else if (sceneIndex == 11)
        {
            Instantiate(Resources.Load("Level-9", typeof(GameObject)));
        }
        else if (sceneIndex == 12)
        {
            Instantiate(Resources.Load("Level-10", typeof(GameObject)));
        }

        coinText.text = "0";

    }

    void Start()
    {
        int soundchk = PlayerPrefs.GetInt("Sound", 1);
        
        if (soundchk == 1)
        {
            this.enabled = true;
            gameSounds.SetActive(true);
        }
        else
        {
            gameSounds.SetActive(false);
        }

        currentBus = PlayerPrefs.GetInt("SelectedBus", 1);
        isGameStarted = false;
        isGameComplete = false;
        HideGameButtons();
        currentTime = LevelTime;
    }

    public void HideGameButtons()
    {
        foreach (GameObject button in GameButtons)
        {
            button.SetActive(false);
        }
    }

    public void ShowGameButtons()
    {
        foreach (GameObject button in GameButtons)
        {
            button.SetActive(true);
        }
    }

    void Update()
    {
        // Time only runs while the game is started and not paused; at or below zero the else
        // branch fires once, because ShowGameOver sets isGameComplete.
        if (isGameStarted && currentTime > 0 && !PauseMenuScript.isGamePaused)
        {
            currentTime -= Time.deltaTime;
            TimeText.text = ToMinuteSeconds(currentTime);
        }
        else if (isGameStarted && !isGameComplete && currentTime <= 0 && !PauseMenuScript.isGamePaused)
        {
            ShowGameOver();
        }
    }

    public void jumpClick()
    {
        FindObjectOfType<playerController>().jumpClick();
    }
    public void forwarDown(float move)
    {
        FindObjectOfType<playerController>().forwardDown(move);
    }

    /// <summary>
    /// Starts the four-step fail sequence; each step is scheduled by name with Invoke, which runs
    /// on scaled time, so timeScale must stay above zero until ShowGameOverDialog sets it to 0 at
    /// the end.
    /// </summary>
    public void ShowGameOver()
    {
        gameFail.SetActive(true);
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            // BGSound and LevelFailSound are found by object name, so they must exist in the scene
            // whenever sound is on.
            GameObject.Find("BGSound").GetComponent<AudioSource>().Stop();
            GameObject.Find("LevelFailSound").GetComponent<AudioSource>().Play();
        }
        isGameComplete = true;
        HideGameButtons();
        foreach (GameObject fanim in failanim)
        {
            fanim.GetComponent<Animator>().SetBool("Show", true);
        }

        Invoke("ShowGameOverWait",1f);
    }

    void ShowGameOverWait()
    {
        gameFail.SetActive(false);
        plzWait.SetActive(true);
        Invoke("ShowAdGameOver",2f);
    }

    void ShowAdGameOver()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Invoke("ShowGameOverDialog",0.7f);
    }

    void ShowGameOverDialog()
    {
        plzWait.SetActive(false);
        GameFailDialog.SetActive(true);
        // Freezing time here is why the dialog buttons put timeScale back to 1 before loading a
        // scene.
        Time.timeScale = 0;
    }

    public void ShowGameComplete()
    {
        gameComplete.SetActive(true);
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            GameObject.Find("BGSound").GetComponent<AudioSource>().Stop();
            print("GameComplete");
            GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().Play();
        }
        // totalLevels counts the unlocked levels and only grows when the finished level is the
        // newest one: replaying level 2 with 5 unlocked leaves it at 5, while finishing level 5
        // makes it 6.
        int totalLevels = PlayerPrefs.GetInt("totalLevels", 1);
        int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);
        if (currentLevel == totalLevels)
        {
            totalLevels++;
            PlayerPrefs.SetInt("totalLevels", totalLevels);
        }
        isGameComplete = true;
        HideGameButtons();

        foreach (GameObject canim in companim)
        {
            canim.GetComponent<Animator>().SetBool("Show", true);
        }

        // The reward is 1000 times the level number, matched by scene name; any other scene name
        // pays nothing, and its collected coinText points are not added either.
        if (Application.loadedLevelName == "Level1")
        {
            AddCash(1000);
        }
        else if (Application.loadedLevelName == "Level2")
        {
            AddCash(2000);
        }
        else if (Application.loadedLevelName == "Level3")
        {
            AddCash(3000);
        }
        else if (Application.loadedLevelName == "Level4")
        {
            AddCash(4000);
        }
        else if (Application.loadedLevelName == "Level5")
        {
            AddCash(5000);
        }
        else if (Application.loadedLevelName == "Level6")
        {
            AddCash(6000);
        }
        else if (Application.loadedLevelName == "Level7")
        {
            AddCash(7000);
        }
        else if (Application.loadedLevelName == "Level8")
        {
            AddCash(8000);
        }
        else if (Application.loadedLevelName == "Level9")
        {
            AddCash(9000);
        }
        else if (Application.loadedLevelName == "Level10")
        {
            AddCash(10000);
        }

        Invoke("ShowGameCompleteWait", 1f);
    }

    void ShowGameCompleteWait()
    {
        gameComplete.SetActive(false);
        plzWait.SetActive(true);
        Invoke("ShowAdGameComplete", 2f);
    }

    void ShowAdGameComplete()
    {
        FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
        Invoke("ShowGameCompleteDialog", 0.7f);
    }

    void ShowGameCompleteDialog()
    {
        plzWait.SetActive(false);
        GameCompleteDialog.SetActive(true);
        Time.timeScale = 0;
    }
    private void AddCash(int cashWin)
    {
        // Adds the level reward and the collected points to the saved total, then zeroes coinText
        // so the points are not counted twice; for example, 500 saved, a 3000 reward and 120
        // points give 3620.
        int userCash = PlayerPrefs.GetInt("UserCash");
        int pointCash = PlayerPrefs.GetInt("coinText");
        userCash = userCash + cashWin;
        userCash = userCash + pointCash;
        PlayerPrefs.SetInt("UserCash", userCash);
        PlayerPrefs.SetInt("coinText",0);
    }

    private string ToMinuteSeconds(float time)
    {
        // The cast drops the fraction before the division, so 125.7 seconds becomes 2 minutes and
        // 5 seconds, shown as 2 : 05.
        int minute = (int)time / 60;
        int second = (int)time % 60;
        if (second < 10)
            return minute + " : 0" + second;
        else
            return minute + " : " + second;
    }
}
