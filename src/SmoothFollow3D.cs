/*
 * Each frame, puts this object behind and above the target in the target's local space and aims it
 * at the target, either easing or snapping.
 */
using System;
using UnityEngine;
[Serializable]
public partial class SmoothFollow3D : MonoBehaviour
{
	public Transform target;
	public float distance;
	public float height;
	public float damping;
	public bool smoothRotation;
	public float rotationDamping;

	public SmoothFollow3D()
	{
		distance = 3f;
		height = 3f;
		damping = 5f;
		smoothRotation = true;
		rotationDamping = 10f;
	}

	public virtual void Start()
	{
		// Overrides the Inspector value, so snapping runs only if the flag is cleared later.
		smoothRotation = true;
	}

	public virtual void LateUpdate()
	{
		Vector3 wantedPosition;
		if (smoothRotation)
		{
			wantedPosition = target.TransformPoint(0f, height, -distance);
			// Damping 5 at 60 fps gives a factor near 0.083, closing about 8% of the gap per
			// frame.
			this.transform.position = Vector3.Lerp(this.transform.position, wantedPosition, Time.deltaTime * damping);
			Quaternion wantedRotation = Quaternion.LookRotation(target.position - this.transform.position, target.up);
			this.transform.rotation = Quaternion.Slerp(this.transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		}
		else
		{
			// The default distance of 3 puts the camera 225 units behind.
			wantedPosition = target.TransformPoint(0f, height, -(distance * 75));
			this.transform.position = wantedPosition;
			this.transform.LookAt(target, target.up);
		}
	}
}
