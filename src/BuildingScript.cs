/*
 * Keeps one building's owner and area in PlayerPrefs, keyed by BuildingID, and moves the player
 * into and out of a shared interior. Start resets the fields, then either writes them as the first
 * save or replaces them with the saved values. EnterBuilding places the player at an entry point
 * of a BuildingAreaScript found by name. For buildings the player does not own, or in a shootout,
 * it spawns gangsters from a random setup and switches to combat. ExitBuilding returns the player
 * to this building's transform and destroys the spawned and leftover gangsters.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingScript : MonoBehaviour
{
	public GameManager GM;
	
	public int BuildingID;
	public int BuildingType;
	
	public int OwnedBy = 0; //0 = noone, 1 = player, 2 = enemy
	
	[HideInInspector]
	public BuildingAreaScript BAS;
	
	public int BuildingArea = 1; //Random 1-5
	
	public GameObject BuildingCarSpawnPosition;
	
	public List<GameObject> EnemyGangsters = new List<GameObject>();
	
	void Start ()
	{
		// ResetBuilding runs first, so a building with no save gets owner 0 and a fresh area
		// before SaveBuilding writes them; a saved building has both values replaced by
		// LoadBuilding.
		ResetBuilding();
		
		// Only the OwnedBy key is checked, which works because SaveBuilding always writes both
		// keys together.
		if (!PlayerPrefs.HasKey("Building_" + BuildingID + "_OwnedBy"))
		{
			Debug.Log("Building first save");
			
			//Save building info
			SaveBuilding();
		}
		else
		{
			//Load building info
			LoadBuilding();
		}
	}
	
	public void ChangeOwner(int NewOwner)
	{
		Debug.Log ("ID: " + BuildingID + " | New Owner: " + NewOwner);
		
		//Grab Building
		OwnedBy = NewOwner;
		
		//Save Building
		SaveBuilding();
		
		// Only a player takeover hides the mesh and collider; any other owner leaves those
		// components as they are.
		if (NewOwner == 1)
		{
			GetComponent<MeshRenderer>().enabled = false;
			GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	public void EnterBuilding(bool Shootout = false)
	{
		GM.MiniMap.SetActive(false);

		// With a mission active and no shootout, the call does nothing beyond hiding the minimap.
		if (GM.HasMission == false || Shootout)
		{
			// The garage uses its own area and its single entry point, and never spawns gangsters.
			if (transform.name == "GarageEntrance")
			{
				Analytics.gua.sendEventHit("EnterBuilding", "Building", "Garage");
				
				BAS = GameObject.Find("BuildingAreaGarage").GetComponent<BuildingAreaScript>();
				
				GM.PlayerCharacter.transform.position = BAS.EnterExit1.transform.position;
				GM.PlayerCharacter.transform.eulerAngles = BAS.EnterExit1.transform.eulerAngles;
				
				GM.PM.SetCorrectYPosition();
				
				GM.SetAnimations();
				
				GM.SetCamera(3);
			}
			else
			{
				// Every other building shares the one interior named BuildingArea_1_1.
				if (GameObject.Find("BuildingArea_1_1") != null)
				{
					Analytics.gua.sendEventHit("EnterBuilding", "Building", "Building");
					
					BAS = GameObject.Find("BuildingArea_1_1").GetComponent<BuildingAreaScript>();
					
					if (BAS.EnterExit2 != null)
					{
						//Random between 2 ways in/out of building
						int EntryNumber = Random.Range(1,3);
						// Integer Random.Range(1,3) returns 1 or 2, and reflection reads the
						// public field EnterExit1 or EnterExit2 by that name, so renaming those
						// fields breaks this lookup.
						GameObject EnterExit = BAS.GetType().GetField("EnterExit" + EntryNumber).GetValue(BAS) as GameObject; 
						
						GM.PlayerCharacter.transform.position = EnterExit.transform.position;
						GM.PlayerCharacter.transform.eulerAngles = EnterExit.transform.eulerAngles;
					}
					else
					{
						GM.PlayerCharacter.transform.position = BAS.EnterExit1.transform.position;
						GM.PlayerCharacter.transform.eulerAngles = BAS.EnterExit1.transform.eulerAngles;
					}
					
					GM.PM.SetCorrectYPosition();
					
					GM.SetAnimations();
					
					GM.SetCamera(3);
					
					// Gangsters appear in any building the player does not own, or in any building
					// during a shootout.
					if (OwnedBy != 1 || Shootout)
					{
						//Spawn Gangsters in building
						SpawnGangsters ();
						
						//Enemy gangsters in area, enemy building or simply Shootout
						GM.PM.CombatMode = true;
						// The camera takes the player's position and rotation and is then moved
						// back one unit along its own forward axis before camera mode 4 is set.
						this.GM.GameCamera.transform.position = GM.PM.transform.position;
						this.GM.GameCamera.transform.eulerAngles = GM.PM.transform.eulerAngles;
						this.GM.GameCamera.transform.Translate(0, 0, -1);
						GM.SetCamera(4);
					}
				}
				else
				{
					Debug.Log ("Cannot find building area!");
				}
			}
		}
	}
	
	public void ExitBuilding()
	{
		GM.MiniMap.SetActive(true);
		
		GM.BuildingTakeOver = false;
		
		// With a mission active, only the minimap and the BuildingTakeOver flag change; the player
		// stays inside.
		if (GM.HasMission == false)
		{
			GM.PlayerCharacter.transform.position = transform.position;
			GM.PlayerCharacter.transform.eulerAngles = transform.eulerAngles;
			GM.PM.SetCorrectYPosition();

			//Reset Combat Mode and Weapon
			GM.PM.ExitCombatMode();
			
			//Destroy Enemy Gangsters
			for (int i = 0; i < EnemyGangsters.Count; i++)
			{
				Destroy(EnemyGangsters[i].gameObject);
			}
			
			//Clear Enemy Gangsters
			EnemyGangsters.Clear();
			
			GM.SetAnimations();
			GM.SetAnimations();
			
			//Set Camera Distance
			GM.SetCamera(1);
			GM.PM.TargetCursor.transform.position = new Vector3(-100, 0, 0);
			
			//Enable and Disable Enter/Exit texture and info
			GM.EnterExitTexture.transform.gameObject.SetActive(true);
			
			//Switch back to pistol
			GM.PM.SwitchWeapon(0);
			
			//Destroy all other dead ragdoll Gangsters left in building
			GameObject[] Gangsters = GameObject.FindGameObjectsWithTag("EnemyGangster");
			
			for (int i = 0; i < Gangsters.Length; i++)
			{
				Destroy(Gangsters[i]);	
			}
		}
	}
	
	/// <summary>
	/// Relies on BAS having been set by EnterBuilding. It hides every setup, shows one chosen by
	/// Random.Range(0, n), which gives 0 to n-1, and creates one gangster per spawnpoint of that
	/// setup.
	/// </summary>
	public void SpawnGangsters()
	{
		for (int i = 0; i < BAS.Setups.Length; i++)
		{
			BAS.Setups[i].SetActive(false);
		}
		
		int SetupIndex = Random.Range(0,BAS.Setups.Length);
		BAS.Setups[SetupIndex].SetActive(true);
		
		for (int i = 0; i < BAS.Setups[SetupIndex].GetComponent<BuildingSetups>().GangsterSpawnpoints.Length; i++)
		{
			GameObject Gangster = Instantiate(Resources.Load("Gangsters/Gangster_" + Random.Range(1,2), typeof(GameObject))) as GameObject;
			Gangster.transform.position = BAS.Setups[SetupIndex].GetComponent<BuildingSetups>().GangsterSpawnpoints[i].transform.position;
			Gangster.transform.eulerAngles = BAS.Setups[SetupIndex].GetComponent<BuildingSetups>().GangsterSpawnpoints[i].transform.eulerAngles;
			
			Gangster.GetComponent<EnemyGangster>().GM = GM;
			// GangsterIndex is the index of the spawnpoint the gangster was placed on.
			Gangster.GetComponent<EnemyGangster>().GangsterIndex = i;
			Gangster.GetComponent<EnemyGangster>().SetCorrectYPosition();
			
			//Add to List
			EnemyGangsters.Add(Gangster);
		}
		
		GM.GangstersToKill = EnemyGangsters.Count;
	}
	
	public void SaveBuilding()
	{
		PlayerPrefs.SetInt("Building_" + BuildingID + "_OwnedBy", OwnedBy);
		PlayerPrefs.SetInt("Building_" + BuildingID + "_BuildingArea", BuildingArea);
	}
	
	public void LoadBuilding()
	{
		// GetInt returns 0 for a missing key, so a missing area key gives area 0.
		OwnedBy = PlayerPrefs.GetInt("Building_" + BuildingID + "_OwnedBy");
		BuildingArea = PlayerPrefs.GetInt("Building_" + BuildingID + "_BuildingArea");
		
		if (OwnedBy == 1)
		{
			GetComponent<MeshRenderer>().enabled = false;
			GetComponent<BoxCollider>().enabled = false;
		}
	}
	
	/// <summary>
	/// Owner always returns to 0. Type 1 draws an area of 1-5 (Random.Range(1,6)), type 4 draws 1-2
	/// (Random.Range(1,3)), type 3 gets 1, and any other type keeps its current area.
	/// </summary>
	public void ResetBuilding()
	{
		OwnedBy = 0;
		
		if (BuildingType == 1)
		{
			BuildingArea = Random.Range(1,6);
		}
		
		if (BuildingType == 3)
		{
			BuildingArea = 1;
		}
		
		if (BuildingType == 4)
		{
			BuildingArea = Random.Range(1,3);
		}
	}
}
