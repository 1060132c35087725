using UnityEngine;

public class SmoothFollowCS : MonoBehaviour {
	
	// The target we are following
	public Transform target;
	// The target we look at
	public Transform targetToLookAt;
	// The distance in the x-z plane to the target
	public Vector3 Offset;
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	/// <summary>
	/// Damping values are per-second rates scaled by Time.deltaTime; at 60 fps a value of 2 closes
	/// about 3.3% of the remaining gap each frame.
	/// </summary>
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	// Place the script in the Camera-Control group in the component menu
	[AddComponentMenu("Camera-Control/Smooth Follow")]
	
	void LateUpdate () {
		if(!target)
			return;
		
		// The camera only moves when both target and targetToLookAt are set.
		if(targetToLookAt!=null)
		{
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		// When the look-at object differs from the target, the yaw blend factor is zero, so yaw
		// stays fixed and only height and position follow.
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		if(target==targetToLookAt)
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		else
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, 0 * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Offset shifts only the look-at point, never the camera position.
		transform.position -= currentRotation * Vector3.forward * distance;
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		// Always look at the target
		transform.LookAt (targetToLookAt.position + Offset);
		}
	}
	}
