using UnityEngine;

public class RandomActivate : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int RandomTimer = Random.Range(1,3);
		
		if(RandomTimer == 1)
			this.gameObject.SetActive(false);
	}
	
}
