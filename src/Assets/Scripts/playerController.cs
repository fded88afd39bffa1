/*
 * Each frame moves the object along its forward by speed × the last forwardDown value × deltaTime,
 * which is 10 units a second at input 1. jumpClick adds jumpSpeed upward to its Rigidbody's
 * velocity.
 */
using UnityEngine;

public class playerController : MonoBehaviour
{
    public float speed = 10f;
    public float jumpSpeed = 5f;
    private float moveInput;

    // Update is called once per frame
    void Update()
    {
        this.transform.position += this.transform.forward * moveInput * speed * Time.deltaTime;
    }

    public void forwardDown(float move)
    {
        moveInput = move;
    }

    public void jumpClick()
    {
        this.GetComponent<Rigidbody>().velocity += Vector3.up * jumpSpeed;
    }
}
