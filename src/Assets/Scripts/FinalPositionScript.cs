/*
 * Parks the buses once the player drives into this trigger and waits there. While the player stays
 * inside, Update fills parkingImage for about one second. When it is full, ActivateParking moves
 * every bus onto this spot, freezes their physics and switches to the parking camera. After 1.5
 * seconds it opens the bus doors and starts three characters walking along their splines. Leaving
 * the trigger before the bar fills resets it, and reaching 3 on the static PassengerCount flips a
 * one-shot flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalPositionScript : MonoBehaviour {

    bool isInParkingPosition;
    private bool isReadyTostartParking;
    public Image parkingImage;
    public GameObject MainCamera, ParkingCamera;
    public GameObject[] Buses;
    /// <summary>
    /// Static, so every instance shares one count and it outlives a single object; Start puts it
    /// back to 0, and Update only reacts when it is exactly 3.
    /// </summary>
    public static int PassengerCount;
    private bool isPassengerIsInTheBus;
    public GameObject Characters;
    public GameObject[] busanim;

	// Use this for initialization
	void Start () 
    {
        PassengerCount = 0;
        isPassengerIsInTheBus = false;
        isInParkingPosition = false;
        isReadyTostartParking = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The fill grows by deltaTime each frame, so a bar starting at 0 fills in about one second
        // of staying in the trigger; the isReadyTostartParking check keeps the sequence from
        // running again after parking.
        if(isInParkingPosition && parkingImage.fillAmount < 1f && !isReadyTostartParking)
        {
            parkingImage.fillAmount += Time.deltaTime;
        }
        else if(isInParkingPosition && !isReadyTostartParking)
        {
            // This runs once: ActivateParking sets isReadyTostartParking, which blocks both
            // branches from then on.
            ActivateParking();
        }
    
        if (PassengerCount == 3 && isPassengerIsInTheBus == false)
        {
            //Calling busDriving codes
            DriveBusAgain();
        }        
	}

    private void DriveBusAgain()
    {   
        // Setting the flag stops Update from calling this every frame while PassengerCount stays
        // at 3.
        isPassengerIsInTheBus = true;
    }

    void ActivateParking()
    {
        parkingImage.fillAmount = 0;
        isReadyTostartParking = true;
        foreach (GameObject bus in Buses)
        {
            // Each bus keeps its own height and takes only x and z from this spot.
            bus.transform.position = new Vector3(this.transform.position.x, bus.transform.position.y, this.transform.position.z);
            bus.transform.rotation = this.transform.rotation;
            // Kinematic rigidbodies ignore forces, so a parked bus cannot be shoved or roll off
            // after the snap.
            bus.GetComponent<Rigidbody>().isKinematic = true;
        }

        MainCamera.SetActive(false);
        ParkingCamera.SetActive(true);
        this.transform.GetChild(0).gameObject.SetActive(false);
        // Invoke finds the method by its name, so renaming DoorOpenButtonClicked silently stops
        // the delayed door opening.
        Invoke("DoorOpenButtonClicked", 1.5f);
    }
    
    public void DoorOpenButtonClicked()
    {
        foreach (GameObject bu in busanim)
        {
            bu.GetComponent<Animator>().SetBool("close", false);
            bu.GetComponent<Animator>().SetBool("open", true);
        }

        Characters.SetActive(true);
        // Needs a child named Characters with at least three children, each carrying a splineMove
        // and an Animator; GetChild throws if fewer children exist.
        GameObject c = this.transform.FindChild("Characters").gameObject;
        c.transform.GetChild(0).GetComponent<SWS.splineMove>().enabled = true;
        c.transform.GetChild(1).GetComponent<SWS.splineMove>().enabled = true;
        c.transform.GetChild(2).GetComponent<SWS.splineMove>().enabled = true;

        c.transform.GetChild(0).GetComponent<Animator>().SetBool("walk", true);
        c.transform.GetChild(1).GetComponent<Animator>().SetBool("walk", true);
        c.transform.GetChild(2).GetComponent<Animator>().SetBool("walk", true);
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag.Equals("Player"))
        {
            isInParkingPosition = true;
            parkingImage.gameObject.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            isInParkingPosition = false;
            // Resetting the fill to zero on exit means that coming back in starts the one-second
            // fill from the beginning.
            parkingImage.fillAmount = 0.0f;
            parkingImage.gameObject.SetActive(false);
        }

    }
}
