/*
 * Turns this object each frame to face the transform given by SetTargetTansform, keeping only the
 * yaw so it stays upright; until that call it does nothing.
 */
using UnityEngine;

public class CameraAngleChaser : MonoBehaviour
{
	private Transform camera_transform_;

	private Transform anchor_object_transform;

	[SerializeField]
	public Transform effect_parent;

	private void Start()
	{
		anchor_object_transform = base.transform;
	}

	public void SetTargetTansform(Transform target)
	{
		camera_transform_ = target;
	}

	private void Update()
	{
		if (!(camera_transform_ == null))
		{
			anchor_object_transform.LookAt(camera_transform_);
			Vector3 localEulerAngles = anchor_object_transform.localEulerAngles;
			localEulerAngles.x = 0f;
			localEulerAngles.z = 0f;
			anchor_object_transform.localEulerAngles = localEulerAngles;
		}
	}
}
