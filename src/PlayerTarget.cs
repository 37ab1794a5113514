/*
 * Turns this object to face target every frame once SetTarget has given it one.
 */
using UnityEngine;

public class PlayerTarget : MonoBehaviour {

    public Transform target;//the enemy's target

    void Start ()
    {

	}
	
	void Update ()
    {
        if (target != null)
        {
            transform.LookAt(target);
        }
	}

    public void SetTarget(Transform temp)
    {

        target = temp;
    }
}
