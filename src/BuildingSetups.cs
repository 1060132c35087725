/*
 * Holds the spawn points where gangsters appear for one interior layout.
 */
using UnityEngine;

public class BuildingSetups : MonoBehaviour
{
	public GameObject[] GangsterSpawnpoints;
}
