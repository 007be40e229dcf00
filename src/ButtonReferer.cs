using System;
using UnityEngine;

/// <summary>
/// Sits on an icon that carries a ButtonObj and hands the button's push to a callback: the
/// button sends OnPush(function_state) here, and the callback gets function_state.
/// </summary>
public class ButtonReferer : MonoBehaviour
{
	private Common.UI.ButtonObj button_obj_;

	public Action<bool> callback;

	/// <summary>
	/// The ButtonObj on this object or below it.
	/// </summary>
	public Common.UI.ButtonObj button_obj
	{
		get
		{
			if (button_obj_ == null)
			{
				button_obj_ = GetComponentInChildren<Common.UI.ButtonObj>(true);
				// An unwired button reports to this referer.
				if (button_obj_ != null) button_obj_.SetDefaultMessage(gameObject, "OnPush");
			}
			return button_obj_;
		}
	}

	void Awake()
	{
		var unused = button_obj;
	}

	void OnPush(bool function_state)
	{
		if (callback != null) callback(function_state);
	}
}
