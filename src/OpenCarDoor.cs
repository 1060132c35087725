/*
 * Swings a part, such as a door, open and then shut again by stepping its local Euler angles once
 * StartAnimation is set. FixedUpdate advances Timer. A short window after 0.7 s raises OpenDoor,
 * which moves each axis toward RotateTowards, and a window after 3.5 s raises CloseDoor, which
 * moves each axis back to RotateStart. When the close finishes, Timer and StartAnimation are
 * reset, so the sequence can be started again.
 */
using UnityEngine;

public class OpenCarDoor : MonoBehaviour {

	public bool RotateArroundX;
	public bool RotateArroundY = true;
	public bool RotateArroundZ;
	/// <summary>
	/// This is the close target. Start takes it from the resting rotation, and the first animated
	/// step replaces it with StartPosition when UseStartPosition is set.
	/// </summary>
	Vector3 RotateStart;
	public Vector3 RotateTowards;
	/// <summary>
	/// When set, the first animated step snaps the rotation to StartPosition and then clears this
	/// flag, so the snap happens only once.
	/// </summary>
	public bool UseStartPosition;
	public Vector3 StartPosition;
	/// <summary>
	/// Nothing in this class sets this to true. Once it is true, the sequence runs until the close
	/// completes, which clears it.
	/// </summary>
	public bool StartAnimation;
	bool OpenDoor;
	bool CloseDoor;
	/// <summary>
	/// Seconds since the animation began. It is reset to zero only when the close finishes.
	/// </summary>
	float Timer;

	// Use this for initialization
	void Start () {
		RotateStart = transform.localEulerAngles;        
	}



	void FixedUpdate ()
	{
		if (StartAnimation)
		{
			if (UseStartPosition)
			{
				UseStartPosition = false;
				transform.localEulerAngles = StartPosition;
				RotateStart = StartPosition;
			}
			// Inside FixedUpdate, Time.deltaTime reads the fixed step, which is 0.02 s by default.
			// Each step then moves an axis by 75 × 0.02 = 1.5 degrees.
			Timer += Time.deltaTime;
			// Each trigger window is 0.1 s wide, so about five 0.02 s steps fall inside it. A
			// fixed step longer than 0.1 s can pass over a window without raising its flag.
			if (Timer > 0.7f && Timer < 0.8f)
			{
				OpenDoor = true;
			}
			if (Timer > 3.5f && Timer < 3.6f)
			{
				CloseDoor = true;
			}
			if (OpenDoor)
			{
				// Starts from the current angles, so any axis already within 3 degrees of its
				// target keeps its value this step.
				Vector3 RotationValue = transform.localEulerAngles;
				//X DEGREES
				if (transform.localEulerAngles.x > RotateTowards.x)
				{
					// localEulerAngles reads back in the 0 to 360 range, so targets must be given
					// in that range. The 3 degree dead band stops an axis that is close to its
					// target. For example, y at 350 with a target of 270 drops 1.5 degrees per
					// step and stops at 272.
					if (Mathf.Abs(transform.localEulerAngles.x - RotateTowards.x) > 3)
					{
						RotationValue.x = transform.localEulerAngles.x - (Time.deltaTime * 75f);
					}
				}
				if (transform.localEulerAngles.x < RotateTowards.x)
				{
					if (Mathf.Abs(transform.localEulerAngles.x - RotateTowards.x) > 3)
					{
						RotationValue.x = transform.localEulerAngles.x + (Time.deltaTime * 75f);
					}
				}
				//Y DEGREES
				if (transform.localEulerAngles.y > RotateTowards.y)
				{
					if (Mathf.Abs(transform.localEulerAngles.y - RotateTowards.y) > 3)
					{
						RotationValue.y = transform.localEulerAngles.y - (Time.deltaTime * 75f);
					}
				}
				if (transform.localEulerAngles.y < RotateTowards.y)
				{
					if (Mathf.Abs(transform.localEulerAngles.y - RotateTowards.y) > 3)
					{
						RotationValue.y = transform.localEulerAngles.y + (Time.deltaTime * 75f);
					}
				}
				//Z DEGREES
				if (transform.localEulerAngles.z > RotateTowards.z)
				{
					if (Mathf.Abs(transform.localEulerAngles.z - RotateTowards.z) > 3)
					{
						RotationValue.z = transform.localEulerAngles.z - (Time.deltaTime * 75f);
					}
				}
				if (transform.localEulerAngles.z < RotateTowards.z)
				{
					if (Mathf.Abs(transform.localEulerAngles.z - RotateTowards.z) > 3)
					{
						RotationValue.z = transform.localEulerAngles.z + (Time.deltaTime * 75f);
					}
				}
				//ASSIGN VALUES TO TRANSFORM
				transform.localEulerAngles = RotationValue;
				// The open phase ends only when all three axes are within 3 degrees of
				// RotateTowards. Until then the flag stays set and the rotation keeps moving each
				// step.
				if (Mathf.Abs(transform.localEulerAngles.x - RotateTowards.x) <= 3)
				{
					if (Mathf.Abs(transform.localEulerAngles.y - RotateTowards.y) <= 3)
					{
						if (Mathf.Abs(transform.localEulerAngles.z - RotateTowards.z) <= 3)
						{
							OpenDoor = false;
						}
					}
				}
			}
			if (CloseDoor)
			{
				// Mirrors the open phase, stepping toward RotateStart instead of RotateTowards at
				// the same 75 degrees per second.
				Vector3 RotationValue = transform.localEulerAngles;
				//X DEGREES
				if (transform.localEulerAngles.x > RotateStart.x)
				{
					if (Mathf.Abs(transform.localEulerAngles.x - RotateStart.x) > 3)
					{
						RotationValue.x = transform.localEulerAngles.x - (Time.deltaTime * 75f);
					}
				}
				if (transform.localEulerAngles.x < RotateStart.x)
				{
					if (Mathf.Abs(transform.localEulerAngles.x - RotateStart.x) > 3)
					{
						RotationValue.x = transform.localEulerAngles.x + (Time.deltaTime * 75f);
					}
				}
				//Y DEGREES
				if (transform.localEulerAngles.y > RotateStart.y)
				{
					if (Mathf.Abs(transform.localEulerAngles.y - RotateStart.y) > 3)
					{
						RotationValue.y = transform.localEulerAngles.y - (Time.deltaTime * 75f);
					}
				}
				if (transform.localEulerAngles.y < RotateStart.y)
				{
					if (Mathf.Abs(transform.localEulerAngles.y - RotateStart.y) > 3)
					{
						RotationValue.y = transform.localEulerAngles.y + (Time.deltaTime * 75f);
					}
				}
				//Z DEGREES
				if (transform.localEulerAngles.z > RotateStart.z)
				{
					if (Mathf.Abs(transform.localEulerAngles.z - RotateStart.z) > 3)
					{
						RotationValue.z = transform.localEulerAngles.z - (Time.deltaTime * 75f);
					}
				}
				if (transform.localEulerAngles.z < RotateStart.z)
				{
					if (Mathf.Abs(transform.localEulerAngles.z - RotateStart.z) > 3)
					{
						RotationValue.z = transform.localEulerAngles.z + (Time.deltaTime * 75f);
					}
				}
				//ASSIGN VALUES TO TRANSFORM
				transform.localEulerAngles = RotationValue;
				// The whole sequence ends only when all three axes are within 3 degrees of the
				// start rotation.
				if (Mathf.Abs(transform.localEulerAngles.x - RotateStart.x) <= 3)
				{
					if (Mathf.Abs(transform.localEulerAngles.y - RotateStart.y) <= 3)
					{
						if (Mathf.Abs(transform.localEulerAngles.z - RotateStart.z) <= 3)
						{
							CloseDoor = false;
							// Clearing the timer and StartAnimation lets a later trigger replay
							// the open and close from the beginning.
							Timer = 0f;
							StartAnimation = false;
						}
					}
				}
			}
		}
	}



}
