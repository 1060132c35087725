/*
 * Keeps this transform at Target's position plus Offset every frame, and also in the editor
 * whenever values change.
 */
using UnityEngine;

public class Follow : MonoBehaviour {

	public Transform Target;
	public Vector3 Offset;

	private void Update ()
	{
		this.transform.position = this.Target.position + this.Offset;
	}

	private void OnValidate ()
	{
		if (this.Target != null)
		{
			this.transform.position = this.Target.position + this.Offset;
		}
	}
}
