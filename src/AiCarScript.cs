using UnityEngine;
using System.Collections;
using System.Collections.Generic;

		/// <summary>
        /// Script that handles various AI car functions
        /// </summary>
public class AiCarScript : MonoBehaviour
{
	/// <summary>
	/// Look at GameManager.cs for more details
	/// </summary>
			public GameManager GM;
	/// <summary>
	/// Same as above
	/// </summary>
			public TrafficController TC;
	/// <summary>
	/// determines if the car is parked
	/// </summary>
			public bool Parked;
		/// <summary>
		/// determines if the car has crashed or not
		/// </summary>
			public bool Crashed;
	/// <summary>
	/// GameObject for the cars engine smoke particles
	/// </summary>
			public GameObject EngineSmokeParticles;
	/// <summary>
	/// GameObjects for car colliders
	/// </summary>
			public GameObject ColliderHolder;
		/// <summary>
		/// the car's type (determines what car to load when the car is switched out)
		/// </summary>
			public int CarType = 1;
		/// <summary>
		/// The car's id number (used for recycling AI cars)
		/// </summary>
			public int CarID = 1;
		/// <summary>
		/// The cars normal forward speed
		/// </summary>
			public float Speed = 5.0f;
		/// <summary>
		/// The cars turn speed
		/// </summary>
			public float TurnSpeed = 45.0f;
		[HideInInspector] public bool Turning;
		[HideInInspector] public float TurnedAmmount;
		[HideInInspector] public Vector3 tmp;
		[HideInInspector] public bool TakeWP;
		[HideInInspector] public float dirNum;
		[HideInInspector] public GameObject[] AIcars;
		[HideInInspector] public Rigidbody RB;
		[HideInInspector] public GameObject ReplacedCar;
		[HideInInspector] public QuickLod.LodObjectReplacement LOD;
	/// <summary>
	/// determines if the car is paused
	/// </summary>
			private bool Pause;
	/// <summary>
	/// determines if the car has detected a collision
	/// </summary>
			private bool CollisionDetected;
	/// <summary>
	/// determines if the car is about to crash
	/// </summary>
			private bool GoingToCrash;
		/// <summary>
		/// The cars original starting position (used for resetting AI cars when star switch is enabled)
		/// </summary>
			private Vector3 OriginalStartPosition;
		/// <summary>
		/// The cars original starting rotation (used for resetting AI cars when star switch is enabled)
		/// </summary>
			private Vector3 OriginalStartRotation;
		/// <summary>
		/// Counts the times a car has switched (used for resetting AI cars when star switch is enabled)
		/// </summary>
			private int TimesSwitched;
		/// <summary>
		/// Timer for counting frame skipping
		/// </summary>
			private int FrameSkipTimer;
		/// <summary>
		/// The ammount of frames to skip for LOD optimization
		/// </summary>
			private int FrameSkipping;
		/// <summary>
		/// used for adding random variance so that AI cars don't do the collision checking at the same time
		/// </summary>
			private float AddRandomnessToTimer;
		/// <summary>
        /// Timer for determining when AI should take waypoints again
        /// </summary>
			private float TakeWPTimer;
	/// <summary>
	/// Timer for determining when the car has crashed
	/// </summary>
			private float GoingToCrashTimer;
	/// <summary>
	/// related to AddRandomnessToTimer
	/// </summary>
			private float CheckCollisionTimer;
	
	
	
	public void Awake()
	{		
				LOD = GetComponent<QuickLod.LodObjectReplacement>();
				RB = GetComponent<Rigidbody>();
				EngineSmokeParticles.SetActive(false);
	}
			
	private void Start()
	{
			OriginalStartPosition = transform.position;
			OriginalStartRotation = transform.eulerAngles;			
			EngineSmokeParticles.SetActive(false);
			if(Vector3.Distance(transform.position, GM.PlayerGameObject.transform.position) > 80f) 
			{
			 DisableCarSwitch(false);
			}
			AddRandomnessToTimer = Random.Range(0.7f, 1.1f);
			transform.position = new Vector3(transform.position.x, 0.54f, transform.position.z);
	}
		
		/// <summary>
        /// Used by star switch to disable car AI
        /// </summary>
		/// <param name="Enable">If set to <c>true</c> enable AI or disable. Disabling resets the cars position, rotation and states</param>
		public void DisableCarSwitch(bool Enable)
	{
		this.enabled = Enable;
		//Colliders were disabled, so they won't stop push the car or detect collisions		
		ColliderHolder.SetActive(Enable);
		if(!Enable)
		{
			TimesSwitched += 1;
			if(Vector3.Distance(GM.PlayerGameObject.transform.position, OriginalStartPosition) > 30f) 
			{       		
				ResetCar();
				ResetPosition();
			}
		}
	}
	
	/// <summary>
    /// replaces the AI car with a drivable version of the same car
    /// </summary>
	public void ReplaceWithDrivableCar()
	 {
	
	 GameObject DrivableCar = (GameObject)Instantiate(Resources.Load("Cars/Car_" + CarType, typeof(GameObject)));
	 DrivableCar.transform.position = this.GetComponent<Transform>().position;		
	 DrivableCar.transform.eulerAngles = this.GetComponent<Transform>().eulerAngles;	
	 DrivableCar.transform.position = new Vector3(DrivableCar.transform.position.x,1f, DrivableCar.transform.position.z);

	 //Assign the car's GameManager to the player cars GameManager
	 DrivableCar.GetComponent<PlayerCar>().GM = GM;
		
	 //Set Player car type for repairs
	 DrivableCar.GetComponent<PlayerCar>().CarType = CarType;
		
	 //Enable Player car
	 DrivableCar.GetComponent<PlayerCar>().SwitchToDrivingMode(true);
		
	 //Set RCC car variables so the car can actually be drivable
	 ReplacedCar = DrivableCar;
	 GM.GameCamera.playerCar = DrivableCar.GetComponent<Transform>();
	 GM.GameCamera.playerRigid = DrivableCar.GetComponent<Rigidbody>();
	
	 //Add car to Player Vehicle list
	 GM.PM.PlayerCars.Add(DrivableCar);		
	
	 //Control settings and steer slider etc etc
	 RCCCarControllerV2 C = DrivableCar.GetComponent<RCCCarControllerV2>();
	 RCCCarControllerV2 P = GM.PlayerCar.GetComponent<RCCCarControllerV2>();
	 C.gasPedal = P.gasPedal;
	 C.brakePedal = P.brakePedal;
	 C.leftArrow = P.leftArrow;
	 C.rightArrow = P.rightArrow;
	 C.handbrakeGui = P.handbrakeGui;
	 C.enabled = false;	
		
	 //Garbage Management, we don't need many cars because we will have too many similar scripts active (checking for collisions etc)
	 if(GM.PM.PlayerCars.Count >= 3)
	 {
	  Destroy(GM.PM.PlayerCars[0]);
	  GM.PM.PlayerCars.RemoveAt(0);
	 }		
	
	 DisableCarSwitch(false);
	
	 Crashed = true;
	
	 if(!Parked)
	 {
	  //Move the car far away, this is to avoid weird transition from AI to player cars
	  this.transform.Translate(Vector3.down*100f);
	 }
	 else
	 {
	  Destroy(this.gameObject);
	 }
	
     this.enabled = false;
	 }
		
	private void FixedUpdate()
	{
		if(LOD.CurrentLodLevel == -1)
		{
			if(Vector3.Distance(transform.position, GM.PlayerGameObject.transform.position) > 81f) 
			{
				this.enabled = false;
			}
		}
					//If the game isn't paused or the player isn't inside a garage, then to these updates
		if(!GM.Paused && !GM.IsInsideBuilding) 
		{
					//Car is about to crash, stop all movement and force the player to switch to another car
					if(GoingToCrash)
					{
						GoingToCrashTimer += Time.deltaTime;
						if(GoingToCrashTimer > 0.5f)
						{
							GoingToCrash = false;
							GoingToCrashTimer = 0f;
							Crashed = true;
		
						}
					}
					//If the car hasn't crashed, then continue wiht the following updates
					if(!Crashed)
					{
						 FrameSkipTimer += 1;
						 if(FrameSkipTimer > FrameSkipping) 
						 {
						 FrameSkipTimer = 0;
							
						 if(LOD.CurrentLodLevel >= 2)
						 {
						 FrameSkipping = 3;
						 }
						 else
						 {
						 FrameSkipping = 0;
						 }
						
						 //Allow physics collisions with player and other objects if we are close to the player		
						 if(LOD.CurrentLodLevel == 0)
							{
							   RB.isKinematic = false;
							}
							else
							{
							   RB.isKinematic = true;
							}			
							
						 CheckCollisionTimer+=Time.deltaTime;
						 if(CheckCollisionTimer > AddRandomnessToTimer)
						 {
							 CheckCollisionTimer = 0;
		 					 StartCoroutine(CheckCollision());
						 }
		
		
						 if(!CollisionDetected) //Do these scripts if we haven't collided
						 {
							//If the car isn't taking waypoints, count until it can take them again
							if(!TakeWP) 
							{		
								if(FrameSkipping > 0)
								{
								TakeWPTimer += Time.deltaTime*(FrameSkipping+1);
								}
								else
								{
								TakeWPTimer += Time.deltaTime;				
								}
									
								if(TakeWPTimer > 0.5f)
								{
									TakeWPTimer = 0;
									TakeWP = true;		        
								}
							}
							
							tmp = transform.TransformDirection (Vector3.forward)*10f;
		
		
							float Movement = 1f * Speed * Time.deltaTime*(FrameSkipping+1);
							float Rotation = dirNum * TurnSpeed * Time.deltaTime*(FrameSkipping+1);
		
							//make the car turn slower if the turn ammount is large 
							if(TurnedAmmount > 86f || TurnedAmmount < -86f)
							{
								Rotation /= 4f;
							}
		
							//rotate the car
							transform.Rotate(Vector3.up * Rotation);
					        //move the car
		        	 		transform.Translate(Vector3.forward * Movement);
		
							//if we are turning calculate the turn ammount, stopping the car at 90 degrees exactly
							if(Turning) 
							{						
								TurnedAmmount += Rotation;
		
								if(TurnedAmmount > 89.8f || TurnedAmmount < -89.8f) 
								{
									TurnedAmmount = 0;
									dirNum = 0;
									Turning = false;
								}
							}

						 }
						}
			}
		}
    }

    /// <summary>
    /// Check if we have hit another car ahead of us so that we don't get far too close
    /// </summary>
		private IEnumerator CheckCollision() 
    	{		
			bool FoundCollision = false;
		
			/* Check for other AI cars */
			for (int i = 0; i < AIcars.Length; i++) 
			{
				if (AIcars[i] != null && AIcars[i].GetComponent<AiCarScript>().enabled == true)
				{			
				if (CarID != AIcars[i].GetComponent<AiCarScript>().CarID) 
				{
					Vector3 toAiCar = (AIcars[i].transform.position - transform.position).normalized;
                    float dotAiCar = Vector3.Dot (toAiCar, transform.forward);
                    if (dotAiCar > 0.7f && Vector3.Distance(transform.position, AIcars[i].transform.position) < 10f) 
					{
						FoundCollision = true;
						CollisionDetected = true;
						break;
					}
				}
				}
			    yield return null;
			}
		
			/* Check for player car */
			Vector3 toPlayer = (GM.PlayerGameObject.transform.position - transform.position).normalized;
			float dotPlayer = Vector3.Dot (toPlayer, transform.forward);
			if (dotPlayer > 0.7f && Vector3.Distance(transform.position, GM.PlayerGameObject.transform.position) < 10f) 
			{
				FoundCollision = true;
				CollisionDetected = true;
			}
 
    		yield return null;
		
			/* Check for player cars recently switched from */
			for (int i = 0; i < GM.PM.PlayerCars.Count; i++) 
			{
				Vector3 toPlayerCar = (GM.PM.PlayerCars[i].transform.position - transform.position).normalized;
				float dotPlayerCar = Vector3.Dot (toPlayerCar, transform.forward);
				if (dotPlayerCar > 0.7f && Vector3.Distance(transform.position, GM.PM.PlayerCars[i].transform.position) < 10f) 
				{
					FoundCollision = true;
					CollisionDetected = true;
					break;
				}
				yield return null;
		
			}
		
			if (FoundCollision == false) {
				CollisionDetected = false;
		}
		}
	
	//Used when switching modes
	/// <summary>
    /// Reset car states
    /// </summary>
		public void ResetCar()
    {		
		    EngineSmokeParticles.SetActive(false);
			Turning = false;
			TurnedAmmount = 0;
			TakeWP = false;
		    TakeWPTimer = 0f;
		    CheckCollisionTimer = 0f;
		    CollisionDetected = false;
    		Crashed = false;
			GoingToCrash = false;
			GoingToCrashTimer = 0f;
	}
	
    /// <summary>
    /// Reset the cars starting position for star stwitch
    /// </summary>
		public void ResetPosition()
	{
		transform.position = OriginalStartPosition;
		transform.eulerAngles = OriginalStartRotation;
		transform.Translate(Vector3.forward * Random.Range(0, 50));
	}
	
	private void OnCollisionEnter(Collision other)
   {	
		//Some people might not understand collisions, OnCollisionEnter will be called everytime an object collides with
		//some object that has a collider and a Rigidbody.
		
		
		
		
		if(other.gameObject.name != "ThirdPersonController")
		{
		   if(other.gameObject.name != "ground")
		   {
			  if(other.gameObject.name != "Road")
				{
				  if(!Crashed) 
				  {
					if(!Parked)
					{
						GM.SM.PlayCarHonk();
					}
					GoingToCrash = true;
					EngineSmokeParticles.SetActive(true);
					RB.AddForce(transform.forward*Speed*300f);
				  }
				}
		   }			
		}
	
		if(other.gameObject.name == "Pedestrian_1(Clone)")
		{
			AiPedestrianScript P = other.gameObject.GetComponent<AiPedestrianScript>();
			if(!P.Dead) 
			{
				if(!Crashed) 
				{
					P.DeathFunction();
				}
				else
				{
					P.SetIdleForever();
				}
			}
		}
	
		if(other.gameObject.name == "Pedestrian_2(Clone)")
		{
			AiPedestrianScript P = other.gameObject.GetComponent<AiPedestrianScript>();
			if(!P.Dead) 
			{
				if(!Crashed) 
				{
					P.DeathFunction();
				}
				else
				{
					P.SetIdleForever();
				}
				
			}
		}
	
		if(other.gameObject.name == "Pedestrian_3(Clone)")
		{
			AiPedestrianScript P = other.gameObject.GetComponent<AiPedestrianScript>();
			if(!P.Dead) 
			{
				if(!Crashed) 
				{
					P.DeathFunction();
				}
				else
				{
					P.SetIdleForever();
				}
				
			}
		}
	
		if(other.gameObject.name == "Pedestrian_4(Clone)")
		{
			AiPedestrianScript P = other.gameObject.GetComponent<AiPedestrianScript>();
			if(!P.Dead) 
			{
				if(!Crashed) 
				{
					P.DeathFunction();
				}
				else
				{
					P.SetIdleForever();
				}
				
			}
		}

		if(other.gameObject.name == "Pedestrian_5(Clone)")
		{
			AiPedestrianScript P = other.gameObject.GetComponent<AiPedestrianScript>();
			if(!P.Dead) 
			{
				if(!Crashed) 
				{
					P.DeathFunction();
				}
				else
				{
					P.SetIdleForever();
				}
				
			}
		}

		if(other.gameObject.name == "Pedestrian_6(Clone)")
		{
			AiPedestrianScript P = other.gameObject.GetComponent<AiPedestrianScript>();
			if(!P.Dead) 
			{
				if(!Crashed) 
				{
					P.DeathFunction();
				}
				else
				{
					P.SetIdleForever();
				}
				
			}
		}
    }	
 
	
	 
	private void OnTriggerEnter(Collider other)
	{
			if(TakeWP)
		 {
			if (other.name == "WP_RF")
			{
				int i = Random.Range(0, 2);
		
				if (i == 1)
				{
					Turning = true;
					dirNum = 1;
				}
				else
				{
					Turning = false;
					dirNum = 0;
				}
		
				TakeWP = false;
			}
		
			if (other.name == "WP_TR")
			{
				Turning = true;
				dirNum = 1;
				TakeWP = false;
			}
		
			if (other.name == "WP_TL")
			{
				Turning = true;
				dirNum = - 1;
				TakeWP = false;
			}
		
			if (other.name == "WP_GF") // Go forward
			{
				Turning = false;
				dirNum = 0;
				TakeWP = false;
			}
		}
	}
}
