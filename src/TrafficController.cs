/*
 * Finishes level loading in a coroutine that spreads its work over several frames. It collects the
 * tagged AI cars, numbers them from 1 and gives each car the shared array. It then advances a
 * loading hint, collects the pedestrians and sets GM.Paused to false. After one second it hides
 * the loading screen, sends an analytics event and shows the minimap.
 */
using UnityEngine;
using System.Collections;

public class TrafficController : MonoBehaviour {
public GameManager GM;
public LoadingScreenScript LSC;
[HideInInspector]public GameObject[] AiCars;
[HideInInspector]public GameObject[] AiPedestrians;
[HideInInspector]public GameObject[] WaypointArray;

// Use this for initialization
	void Start () {
	StartTrafficController();
	}

	public void StartTrafficController()
	{
		StartCoroutine(CheckTraffic());
	}

	IEnumerator CheckTraffic()
	{
		yield return null;
		//Spawn Cars
		AiCars = GameObject.FindGameObjectsWithTag("AiCar");

		yield return null;

		for (int i = 0;i < AiCars.Length;i++){
		AiCars[i].GetComponent<AiManager>().CarID = i+1;
		AiCars[i].GetComponent<AiManager>().AIcars = AiCars;
		}

		yield return null;

		LSC.NextHint();
		//Spawn Peds
		AiPedestrians = GameObject.FindGameObjectsWithTag("AiPedestrian");

		yield return null;

		GM.Paused = false;

		yield return new WaitForSeconds(1);
		
		// GameObject.Find returns only active objects, so a loading screen that is already hidden
		// is skipped.
		if(GameObject.Find("LoadingScreen") != null)
		{ GameObject.Find("LoadingScreen").SetActive(false); }

		//Analytics
		Analytics.gua.sendEventHit("Start Game", "Game loaded", "Start", 20); // Event	

		//Map
		GM.MiniMap.SetActive(true);
	}
}
