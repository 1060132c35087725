using UnityEngine;

/// <summary>
/// The on-foot camera. It sits on the GameCamera beside RCCCarCamera and follows RCCCarCamera.playerCar
/// (the walking character) at RCCCarCamera.distance and distanceUp, looking at the target raised by
/// LookAtHeightOffset. It keeps its direction around the target until it is told to go behind it.
/// </summary>
public class GameCameraScript : MonoBehaviour {

	public float LookAtHeightOffset = 0;
	public float distanceUp = 1;
	[HideInInspector]
	public bool SetBehind = false;

	RCCCarCamera CarCamera;
	CameraPosition Behind;

	void Start () {
		CarCamera = GetComponent<RCCCarCamera>();
	}

	void LateUpdate () {
		if(!CarCamera.FollowPlayer || CarCamera.playerCar == null)
			return;

		Transform Target = CarCamera.playerCar;
		// The place behind the target is a child of it, so it turns with the target.
		if(Behind.XForm == null || Behind.XForm.parent != Target)
			Behind.Init("CameraBehind", Vector3.zero, new GameObject().transform, Target);
		Behind.Position = new Vector3(0, 0, -CarCamera.distance);
		Behind.XForm.localPosition = Behind.Position;

		Vector3 Back = Behind.XForm.position - Target.position;
		Vector3 Offset = transform.position - Target.position;
		Offset.y = 0;
		if(Offset.magnitude < 0.01f)
			Offset = Back;

		PlayerManager PM = Target.GetComponent<PlayerManager>();
		if(!SetBehind)
		{
			Offset = Back;
			SetBehind = true;
		}
		else if(PM != null && PM.CameraResetToBackposition)
		{
			Offset = Vector3.Lerp(Offset.normalized, Back.normalized, Time.deltaTime * 4f);
			if(Vector3.Angle(Offset, Back) < 1f)
				PM.CameraResetToBackposition = false;
		}

		transform.position = Target.position + Offset.normalized * CarCamera.distance + Vector3.up * distanceUp;
		transform.LookAt(Target.position + Vector3.up * LookAtHeightOffset);
	}
}
