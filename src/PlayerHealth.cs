/*
 * Tracks player health as a fraction that starts at 1, mirrored in the health bar fill, and reacts
 * at three thresholds. At 0.5 a health pickup appears, at 0.25 the repair button shows and the
 * player's first child is hidden, and at 0 GameManager opens the rewarded death offer. Each
 * threshold fires once, guarded by its flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PlayerHealth : MonoBehaviour {

    public Image health_bar;
    public GameObject[] health_pickup;
    public int[] damage;

    float player_health;
    GameManager manager;
    bool check;
    bool die;

    bool health_pickup_active;//for check is active
    int damage_ratio;
    SoundManager sound_manager;
    void Start()
    {
        player_health = 1;
        manager = GetComponent<GameManager>();
        check = false;
        damage_ratio = damage[DataStorage.current_level];
        sound_manager = GetComponent<SoundManager>();
    }

    public void PlayerHealthChange(float value)
    {
        // Damage is the hit speed divided by this level's entry in damage. For example, a speed of
        // 20 with a ratio of 100 removes 0.2.
        player_health -= value / damage_ratio;
        health_bar.fillAmount = player_health;

        // The pickup appears at most once per scene and never on levels 0 and 1, because
        // ResetHealth does not clear health_pickup_active.
        if (player_health <= 0.5f && health_pickup_active==false && DataStorage.current_level>1)
        {
            health_pickup_active = true;
            health_pickup[DataStorage.current_mode].SetActive(true);
            sound_manager.AlertSound();
        }
        if (player_health <= 0.25f && check == false)
        {

            manager.Repair(true);
            GameObject.FindGameObjectWithTag("Player").transform.GetChild(0).gameObject.SetActive(false);
            sound_manager.AlertSound();
            check = true;
            
        }

        if (player_health <= 0 && die == false)
        {
         
            manager.RewardedPanel();
            die = true;
        }
        sound_manager.Collision();
    }

    public void ResetHealth()
    {
        player_health = 1;
        health_bar.fillAmount = player_health;
        GameObject.FindGameObjectWithTag("Player").transform.GetChild(0).gameObject.SetActive(true);
        check = false;
        die = false;
    }
    public void HealthPickup()
    {
        GameObject.FindGameObjectWithTag("Player").transform.GetChild(0).gameObject.SetActive(true);
        player_health += 0.5f;
        health_bar.fillAmount = player_health;
        sound_manager.HealthPickup();
    }
}
