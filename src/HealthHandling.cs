/*
 * Sits on the player car and turns contact into game effects. A hit from an AI car plays the
 * rider's side animation and damages both cars; touching a health pickup trigger heals the player
 * and removes the pickup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class HealthHandling : MonoBehaviour {

    PlayerHealth player_health;

	void Start () {
        player_health = GameObject.Find("EventHandling").GetComponent<PlayerHealth>();
	}

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "AICar")
        {
            // The rider's hit animation takes the side the AI car stands on, seen from this car:
            // 1 ahead, 2 behind, 3 right, 4 left.
            Vector3 side = transform.InverseTransformPoint(collision.transform.position);
            GetComponent<PlayerCollisionAnimation>().PlayerAnimationPlay(side.z * side.z >= side.x * side.x ? (side.z > 0 ? 1 : 2) : (side.x > 0 ? 3 : 4));
            // Each car is damaged by the other's speed. The player loses health by the AI car's
            // velocity magnitude, and the AI car's EnemyHealth, on its child 1, is damaged by this
            // car's.
            player_health.PlayerHealthChange(collision.gameObject.GetComponent<Rigidbody>().velocity.magnitude);
            collision.transform.GetChild(1).GetComponent<EnemyHealth>().EnemyDamageHealth(GetComponent<Rigidbody>().velocity.magnitude);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "HealthPickup")
        {
            player_health.HealthPickup();
            Destroy(other.gameObject);
        }
    }
}
