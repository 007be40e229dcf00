using UnityEngine;

/// <summary>
/// Keeps an effect facing the camera it is given.
/// </summary>
public class BillboardEffect : MonoBehaviour
{
	/// <summary>
	/// The camera transform to face; nothing turns while it is null.
	/// </summary>
	public Transform target;

	void LateUpdate()
	{
		if (target != null)
		{
			transform.rotation = target.rotation;
		}
	}
}
