/*
 * Controls one car the player can steal. Awake records its spawn position and leaves driving off;
 * SwitchToDrivingMode later hands the car to the game camera and enables its controller and this
 * script. While the script is enabled, Update rechecks GM.REM items every 2 s and confirms
 * delivery once the mission car stops inside the delivery trigger. Collisions with AI cars and
 * pedestrians can earn money, save the game and make pedestrians react.
 */
using UnityEngine;

public class PlayerCar : MonoBehaviour {

	public GameManager GM;
	public GameObject CarMerged;
	public GameObject CarNotMerged;
	public GameObject CarDoor;
	public GameObject Waypoints;
	public GameObject BikeKenzo;
	public GameObject BikeGuy;
	public Texture2D CarLogo;
	public GameObject[] CWP;
	public int CarType;
	public int CarReward;
	RCCCarControllerV2 RCCcontroller;
	bool EnteredDeliverySpot;
	[HideInInspector]
	public Vector3 OriginalPosition;
	[HideInInspector]
	public bool BikeGuyFell;
	float CheckEstateTimer;

	// Use this for initialization
	void Awake () {
		OriginalPosition = transform.position;
		SwitchToDrivingMode (false);
		RCCcontroller = GetComponent<RCCCarControllerV2> ();
		this.enabled = false;
	}

	// Update is called once per frame
	void Update () {
		// Counts only while this script is enabled, so the check pauses when the car is not being
		// driven or after delivery.
		CheckEstateTimer += Time.deltaTime;
		if(CheckEstateTimer > 2f)
		{
			CheckEstateTimer = 0f;
			GM.REM.CheckAllItems ();
		}

		// All four conditions must hold, so rolling through the spot at a speed of 1 or more does
		// nothing. Disabling the script afterwards stops the popup from being raised again on the
		// following frames.
		if(EnteredDeliverySpot && CarType == GM.CarTypeToSteal && GM.HasMission && RCCcontroller.speed < 1f)
		{
			GM.CarParkedInPlace = true;
			GM.POPM.NewPopMenu (2, true, 0, "You are at the dealer.\nNow get out of the car to receive your payment!", null, false, string.Empty, string.Empty);
			this.enabled = false;
		}
	}

	public void SwitchToDrivingMode(bool Enable)
	{
		if (Enable) {
			// Only the enable path rewires the camera and the player reference; disabling leaves
			// them as they were.
			GM.GameCamera.playerCar = GetComponent<Transform> ();
			GM.GameCamera.playerRigid = GetComponent<Rigidbody> ();
			GM.PlayerGameObject = this.gameObject;
		}
		GetComponent<RCCCarControllerV2> ().enabled = Enable;
		GetComponent<RCCCarCameraConfig> ().enabled = Enable;
		this.enabled = Enable;

	}

	public void SwitchToMergedModel(bool Merged)
	{
		CarMerged.SetActive (Merged);
		CarNotMerged.SetActive (!Merged);
	}

	public void OnTriggerEnter(Collider other)
	{
		// Enabling the script here lets Update run the delivery check even if driving mode had not
		// enabled it.
		if(other.name == "CarDeliverySpot" && GM.HasMission && CarType == GM.CarTypeToSteal)
		{
			EnteredDeliverySpot = true;
			this.enabled = true;
		}
	}

	public void OnTriggerExit(Collider other)
	{
		if(other.name == "CarDeliverySpot")
		{
			EnteredDeliverySpot = false;
			// Only the mission car clears CarParkedInPlace and stops Update. Any other car leaving
			// the spot just drops its own flag.
			if (GM.HasMission && CarType == GM.CarTypeToSteal) {
				GM.CarParkedInPlace = false;
				this.enabled = false;
			}
		}
	}

	void OnCollisionEnter (Collision other) {
		// Hitting an AI car that is still moving pays $1 and saves at once. The impact effect
		// below is checked separately and needs only a speed above 2.
		if (other.gameObject.tag == "AiCar" && !other.gameObject.GetComponent<AiManager> ().CrashedOrStopped) {
			GM.SpawnPooledTextLabel (GM.PlayerGameObject.transform.position, "$1", true, false);
			GM.Money++;
			GM.UpdateMoneyLabel ();
			GM.SAVE.SaveGame (false);
		}
		if (other.gameObject.tag == "AiCar" && RCCcontroller.speed > 2f) {
			// Uses the first contact point, so the collision must report at least one contact.
			GM.SpawnPooledImpactEffect (other.contacts[0].point, transform.position, 9);
		}
		if (other.gameObject.tag == "AiPedestrian") {
			// The sound plays for any pedestrian hit, including pedestrians already crashed or
			// stopped, which get no further reaction.
			GM.SM.PlayBodyHit (); //<==SOUND//
			AiManager AI = other.gameObject.GetComponent<AiManager> ();
			if (!AI.CrashedOrStopped) {
				if (RCCcontroller.speed > 2f) {
					GM.SpawnPooledTextLabel (GM.PlayerGameObject.transform.position, "$1", true, false);
					GM.Money++;
					GM.UpdateMoneyLabel ();
					GM.SAVE.SaveGame (false);
					AI.CrashAi ();
				}
				else {
					// Integer Random.Range leaves out 4, so one of the four remarks below is
					// shown, each with equal chance.
					int RandomNum = Random.Range (0, 4);
					if (RandomNum == 0) {
						GM.SpawnPooledTextLabel (other.gameObject.transform.localPosition, "Hey!", false, true);
					}
					if (RandomNum == 1) {
						GM.SpawnPooledTextLabel (other.gameObject.transform.localPosition, "Watch it!", false, true);
					}
					if (RandomNum == 2) {
						GM.SpawnPooledTextLabel (other.gameObject.transform.localPosition, "Watch out!", false, true);
					}
					if (RandomNum == 3) {
						GM.SpawnPooledTextLabel (other.gameObject.transform.localPosition, "Look out!", false, true);
					}
					AI.IdleOrParkAI ();
				}
			}
		}
	}

}
