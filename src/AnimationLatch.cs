/*
 * Holds a transform's local rotation still while is_latch is set: each LateUpdate either records
 * the current rotation or, when latched, writes the last recorded one back.
 */
using UnityEngine;

public class AnimationLatch : MonoBehaviour
{
	[SerializeField]
	private Transform target_;

	[SerializeField]
	public bool is_latch;

	private Quaternion latchRotation;

	private bool enable;

	private void Awake()
	{
		if (target_ == null)
		{
			target_ = base.transform;
		}
	}

	private void Enable()
	{
	}

	private void LateUpdate()
	{
		if (is_latch)
		{
			if (!enable)
			{
				enable = true;
			}
			target_.localRotation = latchRotation;
		}
		else
		{
			if (enable)
			{
				enable = false;
			}
			latchRotation = target_.localRotation;
		}
	}
}
