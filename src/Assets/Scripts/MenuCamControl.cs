/*
 * Eases the camera toward the mount last given to setMount.
 */
using UnityEngine;

public class MenuCamControl : MonoBehaviour
{

    public Transform currentMount;
    public float speedFactor = 0.1f;


    // Update is called once per frame
    void Update()
    {
        // With speedFactor 0.1, each frame covers 10% of the remaining gap, so the camera slows
        // near the mount and the speed depends on frame rate.
        this.gameObject.transform.position = Vector3.Lerp(this.gameObject.transform.position, this.currentMount.position, this.speedFactor);
        this.gameObject.transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, this.currentMount.rotation, this.speedFactor);
    }

    public void setMount(Transform newMount)
    {
        this.currentMount = newMount;
    }
}
