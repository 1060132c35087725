/*
 * Pairs a stored local offset with a transform; Init renames the transform, parents it under the
 * given parent and sets its local position to that offset.
 */
using UnityEngine;

internal struct CameraPosition 
{
	private Vector3 position;
	private Transform xForm;

	public Vector3 Position
	{
		get { return this.position; }
		set { this.position = value; }
	}

	public Transform XForm
	{
		get { return this.xForm; }
		set { this.xForm = value; }
	}

	public void Init(string camName, Vector3 pos, Transform transform, Transform parent)
	{
		this.position = pos;
		this.xForm = transform;
		this.xForm.name = camName;
        this.xForm.parent = parent;
		this.xForm.localPosition = Vector3.zero;
		this.xForm.localPosition = this.position;
	}
}
