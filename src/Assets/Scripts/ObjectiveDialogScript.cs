/*
 * Shows a level objective before play: Start hides the game buttons, and OK plays the close
 * animation, brings the buttons back, sets GameplayScript.isGameStarted so the timer begins, and
 * hides the dialog 0.9 seconds later.
 */
using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour {
    public GameObject ObjectiveDialog;
    public Animator objectiveClose;
    // Use this for initialization
    void Start () 
    {
        FindObjectOfType<GameplayScript>().HideGameButtons();
        FindObjectOfType<GameplayScript>().enabled = true;
    }

    public void ShowObjectiveDialog()
    {
        ObjectiveDialog.SetActive(true);
    }

    public void HideObjectiveDialog()
    {
        ObjectiveDialog.SetActive(false);
    }
    public void OkButtonClicked()
    {
        playClick();
        objectiveClose.SetBool("Close", true); 
        FindObjectOfType<GameplayScript>().ShowGameButtons();
        GameplayScript.isGameStarted = true;
        // The delay lets the Close animation play before the dialog is deactivated.
        Invoke("HideObjectiveDialog", 0.9f);
    }
    void playClick()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        }
    }
}
