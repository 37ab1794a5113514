/*
 * Moves this object by angle * 0.2 each frame in its own space, not scaled by deltaTime. Every 30
 * seconds it switches its rotation between forward_move_angle and reverse_move_angle.
 */
using UnityEngine;
using System.Collections;
public class SeaMove : MonoBehaviour {

    public Vector3 forward_move_angle;
    public Vector3 reverse_move_angle;
    public Vector3 angle;
    bool check;
    bool already_call;
    

	void Start () {
        StartCoroutine(wait());
	}
	
	void Update () {
        if (check == false)
        {
            transform.Translate(angle*0.2f);
            transform.rotation = Quaternion.Euler(forward_move_angle);
            StartCoroutine(wait());
        }
        else
        {

            transform.Translate(angle * 0.2f);
            transform.rotation = Quaternion.Euler(reverse_move_angle);
            StartCoroutine(wait());
        }
	}
    IEnumerator wait() 
    {
        // Update starts this coroutine every frame, but already_call lets only one 30-second timer
        // run at a time.
        if (already_call == false) 
        {
            already_call = true;
        yield return new WaitForSeconds(30);
        check = !check;
        already_call = false;
        }
    }
}
