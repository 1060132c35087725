/*
 * Deactivates its GameObject at start with a fifty percent chance.
 */
using UnityEngine;

public class RandomActivate : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Integer Range excludes 3, giving 1 or 2.
		int RandomChoice = Random.Range(1,3);
		
		if(RandomChoice == 1)
			this.gameObject.SetActive(false);
	}
	
}
