using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the buttons that exist (Common.UI.Button registers itself), the lock that lets only one
/// button send per frame, and the Android back key handler that sits on the same object.
/// </summary>
public class ButtonManager : MonoBehaviour
{
	/// <summary>
	/// Set by a button when it sends its message; cleared every frame so one tap sends once.
	/// </summary>
	public bool send_button_ = false;

	private List<Common.UI.Button> button_list_ = new List<Common.UI.Button>();

	public List<Common.UI.Button> button_list { get { return button_list_; } }

	void Awake()
	{
		// The back key handler lives beside the manager (ButtonSystem.back_key looks it up here).
		if (GetComponent<AndroidBackKey>() == null)
		{
			gameObject.AddComponent<AndroidBackKey>();
		}
	}

	void LateUpdate()
	{
		send_button_ = false;
	}

	/// <summary>
	/// Adds a button once.
	/// </summary>
	public void AddButton(Common.UI.Button button)
	{
		if (button == null || button_list_.Contains(button)) return;
		button_list_.Add(button);
	}

	/// <summary>
	/// Drops a button.
	/// </summary>
	public void RemoveButton(Common.UI.Button button)
	{
		if (button == null) return;
		if (button_list_.Remove(button))
		{
			button.OnRemoved();
		}
	}

	/// <summary>
	/// Drops every button (scene change).
	/// </summary>
	public void AllRemoveButton()
	{
		List<Common.UI.Button> list = new List<Common.UI.Button>(button_list_);
		button_list_.Clear();
		foreach (Common.UI.Button button in list)
		{
			if (button != null) button.OnRemoved();
		}
		send_button_ = false;
	}

	/// <summary>
	/// Pushes the active button whose GameObject is named <paramref name="type"/> (scripts and
	/// tutorials press buttons this way). Returns whether one accepted the push.
	/// </summary>
	public bool PushButton(string type)
	{
		button_list_.RemoveAll(b => b == null);
		foreach (Common.UI.Button button in new List<Common.UI.Button>(button_list_))
		{
			if (button == null || button.gameObject.name != type) continue;
			if (!button.gameObject.activeInHierarchy) continue;
			if (button.push()) return true;
		}
		return false;
	}

	/// <summary>
	/// Forgets presses in progress and the send lock, so an old tap cannot count later.
	/// </summary>
	public void ResetPressed()
	{
		send_button_ = false;
		button_list_.RemoveAll(b => b == null);
		foreach (Common.UI.Button button in button_list_)
		{
			button.ResetPressed();
		}
	}
}
