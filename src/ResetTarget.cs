/*
 * When an AI car's collider enters this trigger, clears the stuck flag on its parent's
 * CarAIControl and points that car back at the player found at start.
 */
using UnityEngine;

public class ResetTarget : MonoBehaviour
{

    GameObject player;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Player " + other.tag);
        if (other.tag == "AICar")
        {
            other.transform.parent.GetComponent<UnityStandardAssets.Vehicles.Car.CarAIControl>().is_stuck = false;
            other.transform.parent.GetComponent<UnityStandardAssets.Vehicles.Car.CarAIControl>().SetTarget(player.transform);
        }
    }
}
