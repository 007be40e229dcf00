/*
 * Copies the animated camera's field of view to another camera whenever its owner calls OnUpdate.
 */
using UnityEngine;

public class MayaCameraLinker : MonoBehaviour
{
	[SerializeField]
	private Camera mayaCamera;

	[SerializeField]
	private Camera targetCamera;

	public void OnUpdate()
	{
		targetCamera.fieldOfView = mayaCamera.fieldOfView;
	}
}
