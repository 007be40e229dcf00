using UnityEngine;

/// <summary>
/// Base of the pooled popups: a WindowLikeUIBase that starts closed (scale y 0) and forgets a
/// half-finished open or close when it is despawned.
/// </summary>
public class PopupBase : WindowLikeUIBase
{
	/// <summary>
	/// Set by popups that open in Start, so OnEnable opens them again only afterwards.
	/// </summary>
	protected bool is_start = false;

	public virtual void Awake()
	{
		// A popup is closed until Open.
		Vector3 scale = transform.localScale;
		scale.y = 0.0f;
		transform.localScale = scale;
		_animation.init();
	}

	/// <summary>
	/// Pool message: the popup was taken from the pool.
	/// </summary>
	protected virtual void OnSpawned()
	{
		ResetWindowState();
	}

	/// <summary>
	/// Pool message: the popup went back to the pool.
	/// </summary>
	protected virtual void OnDespawned()
	{
		ResetWindowState();
	}
}
