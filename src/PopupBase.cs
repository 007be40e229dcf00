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

	//背景の暗幕(後ろへのタッチを止める)
	[SerializeField]
	protected GameObject fade_;

	protected ButtonSystem button_system { get { return GameSystem.instance.button_system; } }

	/// <summary>
	/// Turns the curtain's collider on (the popup takes the touches behind it) or off.
	/// </summary>
	protected void ChangeFadeCollider(bool is_open)
	{
		if (fade_ == null) return;
		BoxCollider collider = fade_.GetComponent<BoxCollider>();
		if (collider != null) collider.enabled = is_open;
	}

	/// <summary>
	/// Points a button that names no method at this popup's function_name, and lets it work while
	/// the popup is open.
	/// </summary>
	protected void WireButton(Common.UI.ButtonObj button, string function_name)
	{
		if (button == null) return;
		button.SetDefaultMessage(gameObject, function_name);
		button.state = ButtonState.Popup;
	}

	public virtual void Awake()
	{
		// A popup is closed until Open.
		Vector3 scale = transform.localScale;
		scale.y = 0.0f;
		transform.localScale = scale;
		_animation.init();
	}

	/// <summary>
	/// Pool message: the popup was taken from the pool. Its state was reset when it went back
	/// (OnDespawned); an Open that OnEnable started on this spawn is kept.
	/// </summary>
	protected virtual void OnSpawned()
	{
	}

	/// <summary>
	/// Pool message: the popup went back to the pool.
	/// </summary>
	protected virtual void OnDespawned()
	{
		ResetWindowState();
	}
}
