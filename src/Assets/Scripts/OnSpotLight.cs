/*
 * Turns three spotlights off at Start and switches them on one by one at 1, 1.5 and 2 seconds.
 */
using UnityEngine;

public class OnSpotLight : MonoBehaviour
{

    public GameObject spotlight1, spotlight2, spotlight3;

    // Use this for initialization
    void Start()
    {
        spotlight1.SetActive(false);
        spotlight2.SetActive(false);
        spotlight3.SetActive(false);
        // Invoke runs on scaled time, so these delays stretch, or never end, if timeScale changes.
        Invoke("ShowSpotlight1", 1f);
        Invoke("ShowSpotlight2", 1.5f);
        Invoke("ShowSpotlight3", 2f);
    }

    void ShowSpotlight1()
    {
        spotlight1.SetActive(true);
    }

    void ShowSpotlight2()
    {
        spotlight2.SetActive(true);
    }

    void ShowSpotlight3()
    {
        spotlight3.SetActive(true);
    }
}
