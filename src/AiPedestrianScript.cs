/*
 * Walks a pedestrian forward at MaxSpeed and turns it one degree per step toward the angles given
 * by pedestrian waypoint triggers, keeping a full model and an LOD model on matching clips.
 * FixedUpdate is thinned by frame skipping at LOD level 1. It makes the rigidbody physical at LOD
 * 0 and kinematic otherwise, and may show a speech label when the player is in front. It also runs
 * CheckCollision to halt when the player is close ahead, and calls SetIdleForever when the
 * pedestrian stops making progress. DeathFunction launches the body by physics; three seconds
 * later FixedUpdate freezes it and calls DisablePedestrianSwitch, which resets state and position
 * if the player is over 30 units from the start.
 */
using UnityEngine;
using System.Collections;

public class AiPedestrianScript : MonoBehaviour 
{
	public GameManager GM;
	public TrafficController TC;
	[HideInInspector] public bool Turning;
	[HideInInspector] public float TurnedAmmount;
	[HideInInspector] public float DeathTimer;
	[HideInInspector] public Vector3 tmp;
	[HideInInspector] public bool TakeWP;
	[HideInInspector] public float dirNum;
	[HideInInspector] public GameObject[] AIcars;
	[HideInInspector] public Rigidbody RB;
	private bool Pause;
	[HideInInspector] public bool ColDetected;
	public bool IdleForever;
	
	public bool TurnLeft;
	public bool TurnRight;
	
	public GameObject ColliderHolder;
	public float CurrentSpeed;
	public float MaxSpeed = 5f;
	public float TurnSpeed = 45f;
	/// <summary>
	/// Remaining signed turn: positive turns left, otherwise right, and 1 marks a finished turn.
	/// The starting 90 does nothing until a turn flag is set.
	/// </summary>
	public float turning_degree = 90f;
	/// <summary>
	/// One degree per running step, so a 90-degree turn takes 90 steps that actually run.
	/// </summary>
	private float degree_each = 1f;
	
	public bool Dead;
	
	public GameObject PedestrianWithAnimations;
	public GameObject PedestrianWithAnimationsLOD;
	[HideInInspector] public QuickLod.LodObjectReplacement LOD;
	
	private Vector3 OriginalStartPosition;
	private Vector3 OriginalStartRotation;
	private float AddRandomnessToTimer;
	private float TakeWPTimer;
	private float CheckCollisionTimer;
	private float ColTimer;
	
	private int FrameSkipTimer;
	private int FrameSkipping;
	/// <summary>
	/// Stall detection: position is sampled every fourth running step, and SamePosition counts
	/// consecutive samples that moved less than 0.1 units.
	/// </summary>
	private int SamePositionFrameSkipping;
	private int SamePosition;
	private Vector3 LastPosition;
	
	/// <summary>
	/// Last pedestrian waypoint entered; the same trigger is not handled twice in a row.
	/// </summary>
	private GameObject LastCollidedWith;
	private int WpTaken;
	
	
	private void Awake()
	{
		LOD = GetComponent<QuickLod.LodObjectReplacement>();
		RB = GetComponent<Rigidbody>();
	}
	
	private void Start()
	{
		OriginalStartPosition = transform.position;
		OriginalStartRotation = transform.eulerAngles;
		
		// Starting more than 45 units from the player disables the script. The agent stands at its
		// start here, so the 30-unit reset in DisablePedestrianSwitch also runs.
		if(Vector3.Distance(transform.position, GM.PlayerGameObject.transform.position) > 45)
		{
			DisablePedestrianSwitch(false);
		}
		
		// A per-pedestrian interval of 1 to 1.8 seconds staggers the CheckCollision coroutines.
		AddRandomnessToTimer = Random.Range(1f, 1.8f);
		// Both models loop so walk and idle keep playing; DeathFunction switches them to
		// ClampForever.
		PedestrianWithAnimations.GetComponent<Animation>().wrapMode = WrapMode.Loop;
		PedestrianWithAnimationsLOD.GetComponent<Animation>().wrapMode = WrapMode.Loop;
		LastPosition = transform.position;
	}
	
	public void DisablePedestrianSwitch(bool Enable)
	{
		enabled = Enable;
		// Colliders follow the enabled state.
		ColliderHolder.SetActive(Enable);
		
		// With GM null only the enabled state and colliders change.
		if(Enable == false && GM != null)
		{
			if(Vector3.Distance(GM.PlayerGameObject.transform.position, OriginalStartPosition) > 30)
			{
				ResetPedestrian();
				ResetPosition();
			}
		}
	}
	
	public void CollisionDetected()
	{
		// Stops movement in FixedUpdate, which restarts walking once the player is at least 10
		// units away.
		ColDetected = true;
		PedestrianWithAnimations.GetComponent<Animation>().Play("idle1");
		PedestrianWithAnimationsLOD.GetComponent<Animation>().Play("idle1");
	}
	
	public void SetIdleForever()
	{
		IdleForever = true;
		PedestrianWithAnimations.GetComponent<Animation>().Play("idle1");
		PedestrianWithAnimationsLOD.GetComponent<Animation>().Play("idle1");
	}
	
	public void DeathFunction()
	{
		Dead = true;
		RB.isKinematic = false;
		RB.useGravity = true;
		// Integer Random.Range(0, 3) gives 0, 1 or 2; branches 0 and 2 apply the same forces, and
		// branch 1 reverses the forward-axis torque.
		int RandomForce = Random.Range(0, 3);
		if(RandomForce == 0)
		{
			RB.AddRelativeForce(transform.up * 50000);
			RB.AddRelativeTorque(transform.forward * 70000);
			RB.AddRelativeTorque(transform.right * Random.Range(-80000, 80000));
		}
		else if(RandomForce == 1)
		{
			RB.AddRelativeForce(transform.up * 50000);
			RB.AddRelativeTorque(-transform.forward * 70000);
			RB.AddRelativeTorque(transform.right * Random.Range(-80000, 80000));
		}
		else if(RandomForce == 2)
		{
			RB.AddRelativeForce(transform.up * 50000);
			RB.AddRelativeTorque(transform.forward * 70000);
			RB.AddRelativeTorque(transform.right * Random.Range(-80000, 80000));
		}
		else
		{
			RB.AddRelativeForce(transform.up * 50000);
			RB.AddRelativeTorque(transform.forward * 70000);
			RB.AddRelativeTorque(transform.right * Random.Range(-80000, 80000));
		}
		
		// Random.Range(1, 3) gives 1 or 2, an even pick between the two death clips.
		int RandomAnim = Random.Range(1, 3);
		if(RandomAnim == 1)
		{
			PedestrianWithAnimations.GetComponent<Animation>().Play("death forward");
			PedestrianWithAnimationsLOD.GetComponent<Animation>().Play("death forward");
		}
		else
		{
			PedestrianWithAnimations.GetComponent<Animation>().Play("death backward");
			PedestrianWithAnimationsLOD.GetComponent<Animation>().Play("death backward");
		}
		// ClampForever holds the last frame of the death clip.
		PedestrianWithAnimations.GetComponent<Animation>().wrapMode = WrapMode.ClampForever;
		PedestrianWithAnimationsLOD.GetComponent<Animation>().wrapMode = WrapMode.ClampForever;
	}
	
	private void FixedUpdate()
	{
		if(LOD.CurrentLodLevel == -1)
		{
			// Only at LOD level -1 and more than 46 units from the player; this step still
			// finishes.
			if(Vector3.Distance(transform.position, GM.PlayerGameObject.transform.position) > 46)
			{
				enabled = false;
			}
		}
		
		if(GM.Paused == false && GM.IsInsideBuilding == false)
		{
			if(Dead == false)
			{
				if(IdleForever == false)
				{
					FrameSkipTimer += 1;
					if(FrameSkipTimer > FrameSkipping)
					{
						FrameSkipTimer = 0;
						
						// Only LOD level 1 is thinned to every fourth step.
						if(LOD.CurrentLodLevel == 1)
						{
							FrameSkipping = 3;
						}
						else
						{
							FrameSkipping = 0;
						}
						
						if(LOD.CurrentLodLevel == 0)
						{
							// useGravity is false only after a non-zero LOD level or
							// ResetPedestrian, so a line is rolled once each time the pedestrian
							// enters LOD 0. With ChanceRange 8 half the rolls pick a line, with 10
							// four in ten, and a line shows only when the player is in front.
							if(RB.useGravity == false)
							{
								int ChanceRange = 8;
								if(GM.PM.PlayerMovementMode == 2)
								{
									ChanceRange = 10;
								}									
								int RandomNum = Random.Range(0, ChanceRange);								
								if(RandomNum == 0)
								{
									if(CheckForFront() == true)
									{
										GM.SpawnPooledTextLabel(transform.localPosition, "You can make alot of money with real estate!", false, true);
									}
								}
								if(RandomNum == 1)
								{
									if(CheckForFront() == true)
									{
										GM.SpawnPooledTextLabel(transform.localPosition, "I heard you can find gold bars in buildings!", false, true);
									}
								}
								if(RandomNum == 2)
								{
									if(CheckForFront() == true)
									{
										GM.SpawnPooledTextLabel(transform.localPosition, "Cops are lazy nowadays, you can steal any car you want.", false, true);
									}
								}
								if(RandomNum == 3)
								{
									if(CheckForFront() == true)
									{
										GM.SpawnPooledTextLabel(transform.localPosition, "You earn alot of money with missions!", false, true);
									}
								}
							}
							RB.useGravity = true;
							RB.isKinematic = false;
						}
						else
						{
							RB.useGravity = false;
							RB.isKinematic = true;
						}
						
						// Accumulates only on running steps.
						CheckCollisionTimer += Time.deltaTime;
						if(CheckCollisionTimer > AddRandomnessToTimer)
						{
							CheckCollisionTimer = 0;
							StartCoroutine(CheckCollision());
						}
						
						if(ColDetected == false)
						{
							if(TakeWP == false)
							{
								if(FrameSkipping > 0)
								{
									// Makes up for skipped steps: with FrameSkipping 3 each
									// running step adds four times deltaTime, so TakeWP still
									// turns on after about half a second.
									TakeWPTimer += Time.deltaTime*(FrameSkipping+1);
								}
								else
								{
									TakeWPTimer += Time.deltaTime;
								}
								if(TakeWPTimer > 0.5f)
								{
									TakeWPTimer = 0f;
									TakeWP = true;
								}
							}
							// No acceleration: speed is set straight to MaxSpeed.
							CurrentSpeed = MaxSpeed;
							transform.Translate(Vector3.forward * (1f*CurrentSpeed*Time.deltaTime));										
							
							// Same countdown as the vehicle turn, but in one-degree steps and with
							// no snap toward a next waypoint at the end.
							if(TurnLeft == true && turning_degree >= 0)
							{
								transform.Rotate(0, degree_each * -1, 0);
								turning_degree -= degree_each;
								if(turning_degree <= 0)
								{
									TurnLeft = false;
									TurnRight = false;
									turning_degree = 1;
								}
							}
							else if(TurnRight == true && turning_degree <= 0)
							{				
								transform.Rotate(0, degree_each, 0);
								turning_degree += degree_each;
								if(turning_degree >= 0)
								{
									TurnLeft = false;
									TurnRight = false;
									turning_degree = 1;
								}
							}
							
							// Example: eleven samples in a row that moved less than 0.1 units,
							// that is 44 running steps, and the pedestrian idles for good.
							SamePositionFrameSkipping += 1;
							if(SamePositionFrameSkipping > 3)
							{
								SamePositionFrameSkipping = 0;
								if(Vector3.Distance(LastPosition, transform.position) < 0.1)
								{
									SamePosition += 1;
								}
								else
								{
									SamePosition = 0;
								}
								if(SamePosition > 10)
								{
									SetIdleForever();
								}
								LastPosition = transform.position;
							}
						}
						else
						{
							// Every 2 seconds while stopped, walking resumes only if the player is
							// at least 10 units away; otherwise the wait starts over.
							ColTimer +=  Time.deltaTime;
							if(ColTimer > 2)
							{
								if(Vector3.Distance(transform.position, GM.PlayerGameObject.transform.position) < 10)
								{
									ColTimer = 0;
								}
								else
								{
									ColTimer = 0;
									ColDetected = false;
									PedestrianWithAnimations.GetComponent<Animation>().Play("walk");
									PedestrianWithAnimationsLOD.GetComponent<Animation>().Play("walk");
								}
							}
						}
					}
				}
			}
			else
			{
				// Three seconds after death the body is frozen and the script disabled.
				DeathTimer += Time.deltaTime;
				if(DeathTimer > 3)
				{
					DeathTimer = 0f;
					RB.useGravity = false;
					RB.isKinematic = true;
					ColliderHolder.SetActive(false);
					DisablePedestrianSwitch(false);
					// Runs after DisablePedestrianSwitch, so this height also replaces the height
					// of a start position that was just restored.
					transform.position = new Vector3(transform.position.x, 0.7f, transform.position.z);
				}
			}
		}
	}
	
	private bool CheckForFront()
	{
		// A dot above 0.7 means the player is within about 45.6 degrees of this pedestrian's
		// forward.
		Vector3 targetDir = (GM.PlayerGameObject.transform.position - transform.position).normalized;
		float forward = Vector3.Dot(targetDir, transform.forward);			
		if(forward > 0.7f)
		{
			return true;
		}
		
		return false;
	}
	
	private IEnumerator CheckCollision()
	{
		// The flag is cleared first and set again only if the test passes two frames later; the
		// direction is taken one frame before forward is read.
		ColDetected = false;          
		Vector3 toPlayer = (GM.PlayerGameObject.transform.position - this.transform.position).normalized;    
		yield return null;
		float dotPlayer = Vector3.Dot(toPlayer, transform.forward);    
		yield return null;
		
		// A narrower cone than CheckForFront (0.8, about 36.9 degrees) within 10 units; a dot of
		// exactly 1 fails.
		if(dotPlayer > 0.8f  && dotPlayer < 1f && Vector3.Distance(transform.position, GM.PlayerGameObject.transform.position) < 10)
		{
			CollisionDetected();
		}
	}
	
	public void ResetPedestrian()
	{
		// Returns to a kinematic walking state with colliders on; turn flags and stall counters
		// are left as they are.
		Turning = false;
		TurnedAmmount = 0f;
		TakeWP = false;
		TakeWPTimer = 0f;
		CheckCollisionTimer = 0f;
		DeathTimer = 0f;
		
		ColDetected = false;
		Dead = false;
		IdleForever = false;
		
		ColliderHolder.SetActive(true);
		RB.useGravity = false;
		RB.isKinematic = true;
		PedestrianWithAnimations.GetComponent<Animation>().wrapMode = WrapMode.Loop;
		PedestrianWithAnimationsLOD.GetComponent<Animation>().wrapMode = WrapMode.Loop;
		PedestrianWithAnimations.GetComponent<Animation>().Play("walk");
		PedestrianWithAnimationsLOD.GetComponent<Animation>().Play("walk");
	}
	
	public void ResetPosition()
	{      
		// Restores the start pose exactly, with no random offset.
		transform.position = OriginalStartPosition;
		transform.eulerAngles = OriginalStartRotation;
	}

	private void OnTriggerEnter(Collider other) 
	{ 
		if(other.tag == "AiPedestrianWaypoints")
		{
			if(other.gameObject != LastCollidedWith) 
			{ 
				LastCollidedWith = other.gameObject; 
				WpTaken = 0;
				
				// No target is passed, so WaypointInfo chooses the direction; a positive angle
				// turns left, zero or negative turns right.
				turning_degree = other.GetComponent<WaypointInfo>().CalculateDegrees(transform, null);
				if(turning_degree > 0f)
				{ 
					TurnLeft = true;  
				}
				else
				{
					TurnRight = true;
				}
				
			} 
		}
	}
}
