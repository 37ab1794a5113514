/*
 * Sets up the player at scene start: it picks a random body material, moves the player to the
 * current mode's spawn position and rotation, and activates that mode's arena.
 */
using UnityEngine;
using UnityStandardAssets;

public class PlayerHandling : MonoBehaviour {

    public Material[] body_materials;
    public GameObject body;
    public GameObject[] characters;
    public GameObject player;
    public GameObject[] player_positions;
    public GameObject[] arena;

    void Start()
    {
        // Random.Range with int arguments excludes the upper bound, giving 0 to 6.
        int player_material_selection = Random.Range(0,7);
        body.GetComponent<Renderer>().material = body_materials[player_material_selection];
        int player_character_selection = Random.Range(0, 2);
        player.transform.position = player_positions[DataStorage.current_mode].transform.position;
        player.transform.rotation = player_positions[DataStorage.current_mode].transform.rotation;
        arena[DataStorage.current_mode].SetActive(true);
    }

    void Update()
    {
    }
}
