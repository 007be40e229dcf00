/*
 * Corrects the animated camera's field of view each LateUpdate, first for screen aspect against a
 * 1.6 base and then by off_set_magnification, and caps the far clip plane at Far.
 */
using UnityEngine;

public class MayaCameraConverter : MonoBehaviour
{
	[SerializeField]
	private Camera mayaCamera;

	[SerializeField]
	private Animator animator;

	private float base_monitor_ratio;

	private float monitor_ratio;

	public float Far = 50f;

	public float off_set_magnification = 1f;

	private void Start()
	{
		base_monitor_ratio = 1.6f;
		monitor_ratio = (float)Screen.width / (float)Screen.height;
	}

	private void LateUpdate()
	{
		if (mayaCamera != null && animator.isActiveAndEnabled)
		{
			if (mayaCamera.farClipPlane > Far)
			{
				mayaCamera.farClipPlane = Far;
			}
			// On a 1920x1080 screen the factor is 1.6 / 1.78 = 0.9, so a field of view of 60
			// becomes 54.
			mayaCamera.fieldOfView *= base_monitor_ratio / monitor_ratio;
			mayaCamera.fieldOfView *= off_set_magnification;
		}
	}
}
