/*
 * Collects, at start, every building in AllBuildings whose BuildingScript marks it as player-owned
 * (OwnedBy 1) into PlayerOwnedBuildings.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingManager : MonoBehaviour
{
	public GameObject[] AllBuildings;
	[HideInInspector]
	public List<GameObject> PlayerOwnedBuildings = new List<GameObject>();
	
	// Use this for initialization
	void Start ()
	{
		LoadPlayerBuildings();
	}
	
	private void LoadPlayerBuildings()
	{
		for (int i = 0; i < AllBuildings.Length; i++)
		{
			// Each AllBuildings entry needs a BuildingScript component.
			if (AllBuildings[i].GetComponent<BuildingScript>().OwnedBy == 1)
			{
				PlayerOwnedBuildings.Add(AllBuildings[i]);	
			}
		}
	}
}
