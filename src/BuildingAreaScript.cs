using UnityEngine;

/// <summary>
/// Holds the interior alternative enemy layouts in Setups and the entry points; EnterExit2 may be
/// left empty.
/// </summary>
public class BuildingAreaScript : MonoBehaviour
{
	public GameObject[] Setups;
	
	public GameObject EnterExit1;
	public GameObject EnterExit2;
	
	// Use this for initialization
	void Start ()
	{
	
	}
}
