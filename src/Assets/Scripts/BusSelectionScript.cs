/*
 * A bus button stores SelectedBus as its index plus one, then loads LevelSelection; back loads
 * MainMenu. Both play the click unless Sound is not 1.
 */
using UnityEngine;

public class BusSelectionScript : MonoBehaviour
{
    public void BusButtonClicked(int bus)
    {
        playClick();
        PlayerPrefs.SetInt("SelectedBus", bus + 1);
        Application.LoadLevel("LevelSelection");
    }

    public void BackButtonClicked()
    {
        playClick();
        Application.LoadLevel("MainMenu");
    }

    void playClick()
    {
        if (PlayerPrefs.GetInt("Sound", 1) == 1)
        {
            GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
        }
    }
}
