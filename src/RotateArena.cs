/*
 * Spins this object about the world up axis at 5 degrees per second while DataStorage.arena_rotate
 * is true.
 */
using UnityEngine;

public class RotateArena : MonoBehaviour {

	
	void Start () {
	
	}
	
	
	void Update () {
        if (DataStorage.arena_rotate) 
        {
            transform.Rotate(Vector3.up * 5 * Time.deltaTime, Space.World);
        }
	}
}
