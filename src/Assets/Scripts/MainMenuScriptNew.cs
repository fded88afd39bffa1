/*
 * Runs the main menu. Start initializes Unity Ads, hides both dialogs, and counts menu visits to
 * decide when to offer the rate dialog. Play goes to BusSelection; Escape or Quit opens the exit
 * dialog, showing an ad first if one is ready. The Later and No buttons play a close animation and
 * hide their dialog 1.5 seconds later. Like and More Apps open store pages, and Like also records
 * that the player has rated.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MainMenuScriptNew : MonoBehaviour
{
    public GameObject MainMenuButtons;
    public GameObject RateUsDialog;
    public GameObject ExitDialog;
    public Animator exitAnim, rateAnimBack;

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;

        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);

        RateUsDialog.SetActive(false);
        ExitDialog.SetActive(false);
        MainMenuButtons.SetActive(true);

        // The counter starts at 1 and is saved incremented after the check, so the dialog appears
        // on the 3rd, 6th, 9th menu start and so on, until AlreadyRated becomes 1.
        int showDialog = PlayerPrefs.GetInt("ShowRateDialog", 1);
        int alreadyRated = PlayerPrefs.GetInt("AlreadyRated");
        if (alreadyRated == 0 && showDialog % 3 == 0)
        {
            ShowRateDialog();
        }
        showDialog++;
        PlayerPrefs.SetInt("ShowRateDialog", showDialog);
    }

    public void PlayButtonClicked()
    {
        playClick();
        Application.LoadLevel("BusSelection");
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowExitDialog();
        }
    }

    public void ShowRateDialog()
    {
        RateUsDialog.SetActive(true);
        MainMenuButtons.SetActive(false);

    }

    public void LikeButtonClicked()
    {
        playClick();
        PlayerPrefs.SetInt("AlreadyRated", 1);
        RateUsDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
        Application.OpenURL("market://details?id=com.example.game");
    }

    public void LaterButtonClicked()
    {
        playClick();
        rateAnimBack.SetBool("close", true);
        Invoke("hideRateUsdialog", 1.5f);
    }

    public void hideRateUsdialog()
    {
        RateUsDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
    }

    public void ShowExitDialog()
    {
        // An ad shows each time the exit dialog opens, including on every Escape press, whenever
        // one is ready.
        if (Advertisement.IsReady())
        {
             Advertisement.Show();
        }
        MainMenuButtons.SetActive(false);
        ExitDialog.SetActive(true);

    }

    public void YesButtonClicked()
    {
        playClick();
        Application.Quit();
    }

    public void NoButtonClicked()
    {
        playClick();
        exitAnim.SetBool("close", true);
        Invoke("hideExitDialog", 1.5f);
    }

    public void hideExitDialog()
    {
        ExitDialog.SetActive(false);
        MainMenuButtons.SetActive(true);
    }
    public void QuitButtonClicked()
    {
        playClick();
        ShowExitDialog();
    }
    public void MoreAppsButtonClicked()
    {
        playClick();
        Application.OpenURL("market://search?q=pub:Example Studio");
    }
    void playClick()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        }
    }
}
