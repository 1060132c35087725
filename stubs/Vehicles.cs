// Stand-in for the bought car-physics add-on: the car controller holds the speed that the host sets
// and the touch pedals; the car camera, while enabled, follows playerCar from behind.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public float speed;
	public GameObject gasPedal, brakePedal, leftArrow, rightArrow, handbrakeGui;
}

public class RCCCarCameraConfig : MonoBehaviour
{
}

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
	public Rigidbody playerRigid;
	public float distance = 6;
	public float height = 2;
	public float heightOffset;
	public bool FollowPlayer = true;

	void LateUpdate()
	{
		if (playerCar == null) return;
		var target = playerCar.position + Vector3.up * heightOffset;
		transform.position = playerCar.position - playerCar.forward * distance + Vector3.up * height;
		transform.LookAt(target);
	}
}
