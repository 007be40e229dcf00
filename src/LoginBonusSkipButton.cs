using System;
using UnityEngine;

/// <summary>
/// The button that skips the login bonus presentation: a tap calls call_back_.
/// </summary>
public class LoginBonusSkipButton : MonoBehaviour
{
	public Common.UI.ButtonObj button_obj_;

	public Action call_back_;

	void Awake()
	{
		if (button_obj_ == null) button_obj_ = GetComponentInChildren<Common.UI.ButtonObj>(true);
		if (button_obj_ != null) button_obj_.SetDefaultMessage(gameObject, "PushSkipButton");
	}

	public void PushSkipButton()
	{
		if (call_back_ != null) call_back_();
	}
}
