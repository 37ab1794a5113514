/*
 * Points up to four child target markers at the cars tagged AICar, and hides any marker left
 * without a car whenever UpdateTargets runs.
 */
using UnityEngine;

public class TargetsHandling : MonoBehaviour {

	GameObject[] enemy;

	public void UpdateTargets(){

		enemy = GameObject.FindGameObjectsWithTag("AICar");
	
		// Expects at least four children. With two cars, children 0 and 1 get targets and children
		// 2 and 3 are deactivated. Cars beyond the fourth are ignored.
		for(int i=0 ; i < 4 ; i++) {
			if(i < enemy.Length) {
				transform.GetChild (i).gameObject.SetActive(true);
				transform.GetChild (i).GetComponent<PlayerTarget>().SetTarget (enemy[i].transform);
			} else {
				transform.GetChild (i).gameObject.SetActive(false);
			}
		}
	}
}
