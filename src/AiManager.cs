/*
 * Drives a road vehicle or pedestrian along trigger waypoints, brakes for things ahead, and
 * handles crashes, damage and resets. OnTriggerEnter reads the waypoint's WaypointInfo for a
 * signed turn angle, and FixedUpdate turns in TurningSpeed steps until that angle is spent, then
 * faces NextWaypoint. FixedUpdate also speeds up toward MaxSpeed, brakes while CollisionDetected
 * or GoingToCrash is set, and starts CheckCollision at intervals; that coroutine spreads a
 * forward-cone test over several frames. Collisions and Damage lead to CrashAi or IdleOrParkAI,
 * which stop movement. DisableAiSwitch, ResetAi and ResetPosition send a distant agent back to its
 * start state.
 */
using UnityEngine;
using System.Collections;

public class AiManager : MonoBehaviour 
{
	[HideInInspector] public GameObject ReplacedCar;
	public GameManager GM;
	public TrafficController TC;
	public int CarType = 1; //1 = Sports, 2 = Vans, 3 = Sedans, 4 = Trucks
	private WaypointInfo WI;
	/// <summary>
	/// Other agents scanned by CheckCollision; null entries and disabled agents are skipped, and an
	/// agent recognizes itself only by CarID.
	/// </summary>
	[HideInInspector] public GameObject[] AIcars;
	public float CurrentSpeed;
	public float MaxSpeed = 5f;
	public float TurningSpeed = 2f;
	public bool InstantMaxSpeed;
	public bool ParkedOrIdle;
	public bool CrashedOrStopped;
	public GameObject EngineSmokeParticles;
	public GameObject EngineFireParticles;
	private GameObject LastCollidedWaypoint;
	private GameObject NextWaypoint;
	private Animation PedestrianAnimationComponent;
	public GameObject BikeGuy;
	[HideInInspector] public bool BikeGuyFell;

	/// <summary>
	/// Compared in CheckCollision to skip self; since the default is 1, agents left with equal
	/// CarIDs also skip each other.
	/// </summary>
	[HideInInspector] public int CarID = 1;
	/// <summary>
	/// Read only while the LOD level is -1: the script then disables itself once the player is
	/// farther than this.
	/// </summary>
	public int DeactivateScriptDistance = 81;
	/// <summary>
	/// Upper bound for the forward offset in ResetPosition; the integer Random.Range excludes it,
	/// so 50 gives 0 to 49 units.
	/// </summary>
	public int FowardRandomness = 50;
	public int CollisionDetectedWithin = 10;
	public GameObject CollidersHolder;
	/// <summary>
	/// Lowered by Damage and restored by ResetAi from the copy taken in Start; CrashAi also uses it
	/// to decide whether a pedestrian is launched or a vehicle shows fire.
	/// </summary>
	public int HealthOrVehicleArmor = 2;
	private int OriginalHealthOrVehicleArmor;

	[HideInInspector] public Rigidbody RB;
	[HideInInspector] public QuickLod.LodObjectReplacement LOD;
	private bool CollisionDetected;
	private bool GoingToCrash;
	/// <summary>
	/// WpSecondCheck marks a freshly entered waypoint; WpCanSecondCheck is set when the first turn
	/// ends, after which FixedUpdate re-aims at NextWaypoint.
	/// </summary>
	private bool WpSecondCheck;
	private bool WpCanSecondCheck;
	private bool TurnLeft;
	private bool TurnRight;

	private float AddRandomnessToTimer;
	private float CheckCollisionTimer;
	/// <summary>
	/// Remaining signed turn in degrees: positive turns left, zero or negative turns right, and 1
	/// is written when a turn finishes.
	/// </summary>
	private float turning_degree;

	private Vector3 OriginalStartPosition;
	private Vector3 OriginalStartRotation;

	public bool IsVehicle = true;
	private float PedestrianUsingGravityTimer;
	private float PedestrianCrashYPosition;

	/// <summary>
	/// FrameSkipping 3 makes the movement block run on every fourth FixedUpdate: FrameSkipTimer
	/// counts 1, 2, 3, 4 and resets at 4.
	/// </summary>
	private int FrameSkipTimer;
	private int FrameSkipping;

	public void Awake()
	{
		LOD = GetComponent<QuickLod.LodObjectReplacement>();
		RB = GetComponent<Rigidbody>();

		// A pedestrian needs at least one Animation, active or not, under its first LOD model; the
		// first one found plays every clip.
		if(IsVehicle == false)
		{
			// Grab the animations off the model
			Animation[] Anims = LOD.Lods[0].Lod.GetComponentsInChildren<Animation>(true);
			PedestrianAnimationComponent = Anims[0];
		}
	}

	private void Start()
	{
		// Captured before any Damage so ResetAi can restore it.
		OriginalHealthOrVehicleArmor = HealthOrVehicleArmor;

		OriginalStartPosition = transform.position;
		OriginalStartRotation = transform.eulerAngles;

		if(EngineSmokeParticles != null) EngineSmokeParticles.SetActive(false);
		if(EngineFireParticles != null) EngineFireParticles.SetActive(false);

		// Parked or idle agents never run FixedUpdate.
		if(ParkedOrIdle == true)
		{
			enabled = false;
		}
		else
		{
			// The agent still stands at its start here, so a start more than 80 units away also
			// passes the 30-unit test in DisableAiSwitch, and the agent is reset and nudged
			// forward at once.
			if(Vector3.Distance(transform.position, GM.PlayerGameObject.transform.position) > 80)
			{
				DisableAiSwitch(false);
			}
			// Each agent gets its own check interval of 0.7 to 1.1 seconds, so CheckCollision
			// coroutines start on different frames.
			AddRandomnessToTimer = Random.Range(0.7f, 1.1f);
		}
	}

	public void DisableAiSwitch(bool Enable)
	{
		enabled = Enable;
		if(Enable == true)
		{
			CollidersHolder.SetActive(true);
		}

		// Colliders are left as they are when disabling; the agent is reset and moved back only
		// when the player is more than 30 units from its start.
		if(Enable == false)
		{
			if(Vector3.Distance(GM.PlayerGameObject.transform.position, OriginalStartPosition) > 30)
			{
				ResetAi();
				ResetPosition();
			}
		}
	}

	private void FixedUpdate()
	{
		// The rest of this step still runs after disabling.
		if(LOD.CurrentLodLevel == -1)
		{
			if(Vector3.Distance(transform.position, GM.PlayerGameObject.transform.position) > DeactivateScriptDistance)
			{
				enabled = false;
			}
		}

		if(GM.Paused == false && GM.IsInsideBuilding == false)
		{
			if(WpSecondCheck == true && WpCanSecondCheck == true && turning_degree == 1f)
			{
				WpSecondCheck = false;
				WaypointCalculateDegrees(NextWaypoint);
			}

			// Braking runs on every step, outside frame skipping: 10 units per second, or straight
			// to zero with InstantMaxSpeed. CollisionDetected only holds the agent until
			// CheckCollision clears it, while GoingToCrash ends in one CrashAi call once speed
			// reaches zero.
			if(GoingToCrash == true || CollisionDetected == true)
			{
				if(InstantMaxSpeed == false)
				{
					CurrentSpeed -= Time.deltaTime * 10;
				}
				else
				{
					CurrentSpeed -= 100;
				}
				if(CurrentSpeed <= 0)
				{
					CurrentSpeed = 0;
					if(GoingToCrash == true)
					{
						GoingToCrash = false;
						CrashAi();
					}
				}
			}

			if(CrashedOrStopped == false)
			{
				FrameSkipTimer += 1;
				if(FrameSkipTimer > FrameSkipping)
				{
					FrameSkipTimer = 0;
					
					// Vehicles are thinned from LOD level 2, pedestrians from level 1.
					if(IsVehicle == true && LOD.CurrentLodLevel >= 2)
					{
						FrameSkipping = 3;
					}
					else if(IsVehicle == false && LOD.CurrentLodLevel >= 1)
					{
						FrameSkipping = 3;
					}
					else
					{
						FrameSkipping = 0;
					}

					// Only LOD level 0 is moved by physics; other levels are kinematic and move
					// only by Translate.
					if(LOD.CurrentLodLevel == 0)
					{
						RB.isKinematic = false;
					}
					else
					{
						RB.isKinematic = true;
					}
						
					// Time accumulates only on steps that run, so thinned agents check less often
					// in real time.
					CheckCollisionTimer += Time.deltaTime;
					if(CheckCollisionTimer > AddRandomnessToTimer)
					{
						CheckCollisionTimer = 0;
						StartCoroutine(CheckCollision());
					}
					
					if(GoingToCrash == false && CollisionDetected == false)
					{
						if(InstantMaxSpeed == false)
						{
							if(CurrentSpeed < MaxSpeed)
							{
								CurrentSpeed += Time.deltaTime * 3;
							}
						}
						else
						{
							CurrentSpeed = MaxSpeed;
						}
					}
					
					// A clip is started only when it is not already playing, so the looping clip
					// is not restarted every step.
					if(CurrentSpeed > 0 || CurrentSpeed < 0)
					{
						transform.Translate(Vector3.forward * (1f*CurrentSpeed*Time.deltaTime));					
						if(IsVehicle == false)
						{
							if (PedestrianAnimationComponent.IsPlaying("walk") == false)
							{
								PedestrianAnimationComponent.Play("walk");
								PedestrianAnimationComponent.wrapMode = WrapMode.Loop;
							}
						}
					}
					else
					{
						if(IsVehicle == false)
						{
							if (PedestrianAnimationComponent.IsPlaying("idle1") == false)
							{
								PedestrianAnimationComponent.Play("idle1");
								PedestrianAnimationComponent.wrapMode = WrapMode.Loop;
							}
						}
					}
					
					if(CollisionDetected == false)
					{
						// Example with TurningSpeed 2 and turning_degree 7: it rotates at 7, 5, 3
						// and 1 and reaches -1, so four steps turn 8 degrees before the agent
						// snaps to face NextWaypoint.
						if(TurnLeft == true && turning_degree >= 0)
						{
							transform.Rotate(0, TurningSpeed * -1, 0);
							turning_degree -= TurningSpeed;
							if(turning_degree <= 0)
							{
								TurnLeft = false;
								TurnRight = false;
								turning_degree = 1;

								if(WpSecondCheck == true)
								{
									WpCanSecondCheck = true;
								}
							}
							if(TurnRight == false && TurnLeft == false)
							{
								transform.LookAt(NextWaypoint.transform);
								// LookAt can tilt toward a higher or lower waypoint; keeping only
								// the yaw keeps the agent upright.
								transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
							}
						}
						else if(TurnRight == true && turning_degree <= 0)
						{				
							// Mirror of the left turn: a negative turning_degree climbs toward
							// zero.
							transform.Rotate(0, TurningSpeed, 0);
							turning_degree += TurningSpeed;
							if(turning_degree >= 0)
							{
								TurnLeft = false;
								TurnRight = false;
								turning_degree = 1;

								if(WpSecondCheck == true)
								{
									WpCanSecondCheck = true;
								}
							}
							if(TurnRight == false && TurnLeft == false)
							{
								transform.LookAt(NextWaypoint.transform);
								transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);
							}
						}
					}
				}
			}
			else
			{
				if(IsVehicle == false)
				{
					// A pedestrian launched by CrashAi falls with its colliders off; after 6
					// seconds it is frozen as kinematic.
					if(RB.useGravity == true)
					{
						CollidersHolder.SetActive(false);
						PedestrianUsingGravityTimer += Time.deltaTime;
						if(PedestrianUsingGravityTimer > 6)
						{
							PedestrianUsingGravityTimer = 0;
							RB.isKinematic = true;
							RB.useGravity = false;
						}

						// Once the body sinks below the height recorded in CrashAi, it is held 10
						// units under that height.
						if(transform.position.y < PedestrianCrashYPosition)
						{
							transform.position = new Vector3(transform.position.x, PedestrianCrashYPosition - 10, transform.position.z);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Forward-cone test: a dot product above 0.7 puts the target within about 45.6 degrees of
	/// forward, and it must also be nearer than CollisionDetectedWithin. Yields check one AI car
	/// per frame, so positions are read on different frames.
	/// </summary>
	private IEnumerator CheckCollision()
	{
		bool FoundCollision = false;
		if(IsVehicle == true)
		{
			for(int i = 0; i < AIcars.Length; i++)
			{
				if(AIcars[i] != null && AIcars[i].GetComponent<AiManager>().enabled == true)
				{
					if(CarID != AIcars[i].GetComponent<AiManager>().CarID)
					{	
						Vector3 toAiCar = (AIcars[i].transform.position - this.transform.position).normalized;
						
						float dotAiCar = Vector3.Dot(toAiCar, transform.forward);
						
						if(dotAiCar > 0.7f && Vector3.Distance(transform.position, AIcars[i].transform.position) < CollisionDetectedWithin)
						{
							FoundCollision = true;
							CollisionDetected = true;
							break;
						}
					}
				}

				yield return null;
			}

			yield return null;

			// Player cars are checked even after an AI car was found.
			for(int i = 0; i < GM.PM.PlayerCars.Count; i++)
			{
				Vector3 toPlayerCar = (GM.PM.PlayerCars[i].transform.position - this.transform.position).normalized;
				
				float dotPlayerCar = Vector3.Dot(toPlayerCar, transform.forward);
				
				if(dotPlayerCar > 0.7f && Vector3.Distance(transform.position, GM.PM.PlayerCars[i].transform.position) < CollisionDetectedWithin)
				{
					FoundCollision = true;
					CollisionDetected = true;
					break;
				}

				yield return null;
			}
		}

		yield return null;

		// Pedestrians test only the player object.
		Vector3 toPlayer = (GM.PlayerGameObject.transform.position - this.transform.position).normalized;
		float dotPlayer = Vector3.Dot(toPlayer, transform.forward);

		if(dotPlayer > 0.7f && Vector3.Distance(transform.position, GM.PlayerGameObject.transform.position) < CollisionDetectedWithin)
		{
			FoundCollision = true;
			CollisionDetected = true;
		}

		// Any hit leaves CollisionDetected set; only a pass with no hit clears it, which lets
		// FixedUpdate speed up again.
		if(FoundCollision == false)
		{
			CollisionDetected = false;
		}
	}

	public void ResetAi()
	{
		if(EngineSmokeParticles != null) EngineSmokeParticles.SetActive(false);
		if(EngineFireParticles != null) EngineFireParticles.SetActive(false);
		CheckCollisionTimer = 0;
		// With both turn flags cleared, no rotation happens until the next waypoint.
		turning_degree = 0f;
		CollisionDetected = false;
		CrashedOrStopped = false;
		GoingToCrash = false;
		TurnLeft = false;
		TurnRight = false;
		WpSecondCheck = false;
		WpCanSecondCheck = false;
		HealthOrVehicleArmor = OriginalHealthOrVehicleArmor;
		if(IsVehicle == false)
		{
			// Undoes the free rotation that CrashAi gives a pedestrian: the first assignment
			// replaces the constraints, and the second adds Z.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotationX;
			GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezeRotationZ;
		}
	}

	public void ResetPosition()
	{
		transform.position = OriginalStartPosition;
		transform.eulerAngles = OriginalStartRotation;
		// Random offset along the original facing, so agents reset to the same start do not stack.
		transform.Translate(Vector3.forward * Random.Range(0, FowardRandomness));
	}

	public void IdleOrParkAI()
	{
		// Setting ParkedOrIdle also stops OnCollisionEnter from honking or calling out again.
		ParkedOrIdle = true;
		enabled = false;
		if(IsVehicle == false)
		{
			PedestrianAnimationComponent.Play("idle1");
			PedestrianAnimationComponent.wrapMode = WrapMode.Loop;
		}
	}

	public void CrashAi()
	{
		CrashedOrStopped = true;
		// With the player in front the pedestrian falls backward, otherwise forward.
		if(IsVehicle == false)
		{
			Vector3 targetDir = (GM.PlayerGameObject.transform.position - transform.position).normalized;
			float fwd = Vector3.Dot(targetDir, transform.forward);

			if(fwd > 0.7f)
			{
				PedestrianAnimationComponent.Play("death backward");
			}
			else
			{
				PedestrianAnimationComponent.Play("death forward");
			}

			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

			// A pedestrian crashed while armor remains is launched by physics; one killed through
			// Damage only plays the death clip.
			if(HealthOrVehicleArmor > 0)
			{
				// Recorded so FixedUpdate can limit how far the body sinks.
				PedestrianCrashYPosition = transform.position.y;
				RB.isKinematic = false;
				RB.useGravity = true;
				RB.AddRelativeForce(transform.up * 50000);
				RB.AddRelativeTorque(transform.forward * 90000);
				RB.AddRelativeTorque(transform.right * Random.Range(-100000, 100000));
			}

			PedestrianAnimationComponent.wrapMode = WrapMode.ClampForever;
		}
		else
		{
			// A vehicle shows fire only when its armor is gone; smoke comes from OnCollisionEnter.
			if(HealthOrVehicleArmor <= 0)
			{
				if(EngineFireParticles != null) EngineFireParticles.SetActive(true);
			}
		}
	}

	public void Damage(int dam)
	{
		// Example: armor 2 takes Damage(1) twice, and the second call reaches 0 and crashes the
		// agent. Later hits only lower the number, since CrashedOrStopped is then true.
		HealthOrVehicleArmor -= dam;
		if(HealthOrVehicleArmor <= 0)
		{
			if(CrashedOrStopped == false)
			{
				if(BikeGuy != null)
				{
					StartCoroutine(AiGuyFalling());
				}
				if(IsVehicle == false)
				{
					GM.SpawnShootingEnemy();
				}
				CollidersHolder.SetActive(false);
				CrashAi();
			}
		}
	}

	private void OnCollisionEnter(Collision other)
	{
		// A car hit sets GoingToCrash, so the agent brakes in FixedUpdate and crashes when it
		// stops; only moving vehicles honk and drop their rider.
		if(other.gameObject.tag == "AiCar" || other.gameObject.tag == "PlayerCar")
		{
			if(CrashedOrStopped == false)
			{
				if(ParkedOrIdle == false && IsVehicle == true)
				{
					GM.SM.PlayCarHonk();
					if(BikeGuy != null)
					{
						StartCoroutine(AiGuyFalling());
					}
				}
				GoingToCrash = true;
				if(EngineSmokeParticles != null) EngineSmokeParticles.SetActive(true);
			}
		}
		// Bumping the player on foot shows one of four lines (integer Random.Range gives 0 to 3)
		// and idles the agent.
		if(other.gameObject.name == "ThirdPersonController" && CrashedOrStopped == false && ParkedOrIdle == false)
		{
			int RandomNum = Random.Range(0, 4);
			if(RandomNum == 0)
			{
				GM.SpawnPooledTextLabel(other.gameObject.transform.localPosition, "Hey!", false, true);
			}
			if(RandomNum == 1)
			{
				GM.SpawnPooledTextLabel(other.gameObject.transform.localPosition, "Watch it!", false, true);
			}
			if(RandomNum == 2)
			{
				GM.SpawnPooledTextLabel(other.gameObject.transform.localPosition, "Watch out!", false, true);
			}
			if(RandomNum == 3)
			{
				GM.SpawnPooledTextLabel(other.gameObject.transform.localPosition, "Look out!", false, true);
			}
			IdleOrParkAI();
		}
		// A moving vehicle crashes the pedestrian; otherwise both stop in place.
		if(other.gameObject.tag == "AiPedestrian")
		{
			AiManager AI = other.gameObject.GetComponent<AiManager>();
			if(AI.CrashedOrStopped == false)
			{
				if(CrashedOrStopped == false && IsVehicle == true)
				{
					AI.CrashAi();
				}
				else
				{
					AI.IdleOrParkAI();
					IdleOrParkAI();
				}
			}
		}
	}

	private void OnTriggerEnter(Collider other) 
	{ 
		if(other.tag == "AiWaypoints")
		{
			// The waypoint just used is ignored, so entering its trigger again does not restart
			// the turn.
			if(other.gameObject != LastCollidedWaypoint) 
			{ 
				WI = other.GetComponent<WaypointInfo>();
				LastCollidedWaypoint = other.gameObject;
				WpSecondCheck = true;
				// The angle is taken with no target before NextWaypoint is updated; the second
				// check later aims at NextWaypoint.
				WaypointCalculateDegrees();
				NextWaypoint = WI.NextWaypoint;
			} 
		}
	}

	private void WaypointCalculateDegrees(GameObject Waypoint = null)
	{
		turning_degree = WI.CalculateDegrees(transform, Waypoint);
		// Zero counts as a right turn: the right branch then runs once, turning TurningSpeed
		// degrees, and snaps to NextWaypoint.
		if(turning_degree > 0f)
		{ 
			TurnLeft = true;  
		}
		else
		{
			TurnRight = true;
		}
	}

	private IEnumerator AiGuyFalling()
	{
		// The rider's fall animation plays for 2.5 seconds before the rider is hidden and
		// BikeGuyFell is set.
		BikeGuy.GetComponent<Animator>().SetBool("Fall", true);
		yield return new WaitForSeconds(2.5f);
		BikeGuy.SetActive(false);
		BikeGuyFell = true;
	}
}
