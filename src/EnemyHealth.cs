using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on child 1 of an AI car's tagged object. The player's rams lower its health from 1 by the
/// player's speed over the level's ratio, as PlayerHealth does for the player; at 0 the car leaves
/// the match, and the last one to leave wins the level.
/// </summary>
public class EnemyHealth : MonoBehaviour {

    public Image health_bar;
    public int[] damage;

    float enemy_health = 1;

    public void EnemyDamageHealth(float value)
    {
        enemy_health -= value / damage[DataStorage.current_level];
        health_bar.fillAmount = enemy_health;

        if (enemy_health <= 0)
        {
            // The whole car goes inactive, so the tag searches no longer find it and it can't be
            // hit again.
            transform.parent.parent.gameObject.SetActive(false);
            GameObject.Find("TargetsHandling").GetComponent<TargetsHandling>().UpdateTargets();
            if (GameObject.FindGameObjectsWithTag("AICar").Length == 0)
            {
                GameObject.Find("EventHandling").GetComponent<GameManager>().ActivePanel(4);
            }
        }
    }
}
