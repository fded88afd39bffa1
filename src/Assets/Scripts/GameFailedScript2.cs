/*
 * Offers a continue-by-video choice when the player hits this fail trigger. The game buttons are
 * hidden, and if an ad is ready a watch-video panel appears with a loading bar that runs about
 * five seconds before falling through to GameplayScript.ShowGameOver; with no ad ready, game over
 * starts at once. Pressing the video button cancels the countdown, brings the buttons back, resets
 * the selected vehicle, frees its rigidbody constraints and shows the ad.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class GameFailedScript2 : MonoBehaviour
{
    public GameObject watchVideo;
    bool isVideoBtnClick;
    public Image loadingBar;
    [SerializeField]
    public float currentAmount;
    [SerializeField]
    public float speed;

    private bool isReadyAd;
    // Use this for initialization
    void Start()
    {
        watchVideo.SetActive(false);
        isVideoBtnClick = false;
        isReadyAd = false;
    }

    void Update()
    {
        // Readiness is polled every frame so that isReadyAd matches the ad state at the moment the
        // trigger fires.
        if (Advertisement.IsReady())
        {
            isReadyAd = true;
        }
        else
        {
            isReadyAd = false;
        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {

            int CurrentBus = PlayerPrefs.GetInt("SelectedBus", 1);
            print("CurrentBUs in FailCollider = " + CurrentBus);

            print("GameFailedScript2");
            FindObjectOfType<GameplayScript>().HideGameButtons();
            if(isReadyAd)
            {
                watchVideo.SetActive(true);
                // The coroutine is started by name so that the string-based StopCoroutine calls
                // can cancel it.
                StartCoroutine("FillLoadingBar", loadingBar);
            }
            else
            {
                FindObjectOfType<GameplayScript>().ShowGameOver();
            }
        }
    }

    IEnumerator FillLoadingBar(Image img)
    {
        if (watchVideo.activeInHierarchy == true)
        {
            float t = 0;
            // t gains deltaTime/5 per frame, so the loop lasts about five seconds; the fill rises
            // by speed/100 per second from wherever currentAmount stood, so speed 20 fills the bar
            // from 0 in those five seconds.
            while (t < 1)
            {
                currentAmount += speed * Time.deltaTime;
                loadingBar.fillAmount = currentAmount / 100;
                yield return null;
                t += Time.deltaTime / 5;
            }

            if(isVideoBtnClick == false)
            {
                print("IEnumerator");
                watchVideo.SetActive(false);
                StopCoroutine("FillLoadingBar");
                FindObjectOfType<GameplayScript>().ShowGameOver();
            }
        }
    }
    public void VideoButtonClicked()
    {
        playClick();
        int CurrentBus = PlayerPrefs.GetInt("SelectedBus", 1);
        watchVideo.SetActive(false);
        StopCoroutine("FillLoadingBar");
        loadingBar.fillAmount = 0;
        currentAmount = 0;
        FindObjectOfType<GameplayScript>().ShowGameButtons();
        FindObjectOfType<EVP.VehicleController>().ResetVehicle();
        // The vehicles array counts from 0 while SelectedBus is stored from 1, hence the -1.
        FindObjectOfType<EVP.VehicleManager>().vehicles[CurrentBus-1].GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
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
