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
        Invoke("func1", 1f);
        Invoke("func2", 1.5f);
        Invoke("func3", 2f);
    }

    void func1()
    {
        spotlight1.SetActive(true);
    }

    void func2()
    {
        spotlight2.SetActive(true);
    }

    void func3()
    {
        spotlight3.SetActive(true);
    }
}
