/*
 * UpSlideIn runs the transition animation in reverse, and DownSlideIn plays it forward.
 */
using UnityEngine;

public class UnisonAttacFaceCamera : MonoBehaviour
{
	[SerializeField]
	public Camera face_camera;

	[SerializeField]
	private TransAnimation trans_animation_;

	public void UpSlideIn()
	{
		trans_animation_.reverse();
	}

	public void DownSlideIn()
	{
		trans_animation_.play();
	}
}
