using System.Collections;
using UnityEngine;

/// <summary>
/// 感情アイコン1つ: pops up over a character's head facing the camera, and shrinks away when
/// switched off; is_end tells when it has gone and may return to the pool.
/// </summary>
public class EmotionalControl : MonoBehaviour
{
	[SerializeField]
	private float pop_time_ = 0.2f;

	[SerializeField]
	private float hide_time_ = 0.2f;

	private Transform billboard_target_;
	private Transform this_transform_;
	private IEnumerator scale_co_;
	private bool is_end_ = true;

	/// <summary>
	/// True once the icon is hidden (and before it is first shown).
	/// </summary>
	public bool is_end
	{
		get { return is_end_; }
	}

	/// <summary>
	/// The camera transform the icon keeps facing.
	/// </summary>
	public void SetBillboardTarget(Transform target)
	{
		billboard_target_ = target;
	}

	/// <summary>
	/// Shows (pops up) or hides (shrinks away) the icon.
	/// </summary>
	public void SetActiveEmotional(bool active)
	{
		if (this_transform_ == null)
		{
			this_transform_ = transform;
		}
		if (scale_co_ != null)
		{
			StopCoroutine(scale_co_);
			scale_co_ = null;
		}
		if (active)
		{
			is_end_ = false;
			gameObject.SetActive(true);
			this_transform_.localScale = Vector3.zero;
			scale_co_ = ScaleCoroutine(Vector3.zero, Vector3.one, pop_time_, false);
			StartCoroutine(scale_co_);
		}
		else if (gameObject.activeInHierarchy)
		{
			scale_co_ = ScaleCoroutine(this_transform_.localScale, Vector3.zero, hide_time_, true);
			StartCoroutine(scale_co_);
		}
		else
		{
			is_end_ = true;
		}
	}

	private IEnumerator ScaleCoroutine(Vector3 from, Vector3 to, float time, bool hide)
	{
		float t = 0f;
		while (t < time)
		{
			this_transform_.localScale = Vector3.Lerp(from, to, t / time);
			yield return null;
			t += Time.deltaTime;
		}
		this_transform_.localScale = to;
		scale_co_ = null;
		if (hide)
		{
			is_end_ = true;
		}
	}

	void LateUpdate()
	{
		if (billboard_target_ != null)
		{
			if (this_transform_ == null)
			{
				this_transform_ = transform;
			}
			this_transform_.rotation = billboard_target_.rotation;
		}
	}

	void OnDisable()
	{
		// A hidden icon cannot run its shrink; count it as gone.
		if (scale_co_ != null)
		{
			scale_co_ = null;
		}
		is_end_ = true;
	}
}
