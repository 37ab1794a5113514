/*
 * Moves this object with the arrow keys. Up and down translate it along its forward axis at
 * moveSpeed units per second; left and right turn it about its own up axis at turnSpeed degrees
 * per second.
 */
using UnityEngine;

public class Move : MonoBehaviour
{

    public float moveSpeed = 10.0f;
    public float turnSpeed = 50.0f;
    // Use this for initialization
    void Start()
    {
    }
    void Update()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            transform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            transform.Translate(-Vector3.forward * moveSpeed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            transform.Rotate(Vector3.up, -turnSpeed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            transform.Rotate(Vector3.up, turnSpeed * Time.deltaTime);
        }
    }
}
