// Stand-in for the engine's standard third-person character assets: the character holds its Animator;
// the user control walks the character along PlayerWaypoints (last one first) and, when the list is
// empty, tells the GameManager object to EnterExitVehicle.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class ThirdPersonCharacter : MonoBehaviour
	{
		public Animator m_Animator;

		void Awake()
		{
			if (m_Animator == null) m_Animator = GetComponent<Animator>();
		}
	}

	public class ThirdPersonUserControl : MonoBehaviour
	{
		public bool WalkingWaypoints;
		public List<GameObject> PlayerWaypoints = new List<GameObject>();
		public float walkSpeed = 3;

		void Update()
		{
			if (!WalkingWaypoints) return;
			if (PlayerWaypoints.Count == 0)
			{
				WalkingWaypoints = false;
				GameObject.Find("GameManager").SendMessage("EnterExitVehicle");
				return;
			}
			var target = PlayerWaypoints[PlayerWaypoints.Count - 1].transform.position;
			target.y = transform.position.y;
			var toTarget = target - transform.position;
			float step = walkSpeed * Time.deltaTime;
			if (toTarget.magnitude <= step)
			{
				transform.position = target;
				PlayerWaypoints.RemoveAt(PlayerWaypoints.Count - 1);
				return;
			}
			transform.rotation = Quaternion.LookRotation(toTarget);
			transform.position += toTarget.normalized * step;
		}
	}
}

namespace UnityStandardAssets.CrossPlatformInput
{
	// only `using` lines name this namespace
	internal static class Namespace { }
}
