using System;
using UnityEngine;

/// <summary>
/// A tab button: a tap reports tab_index_ through callback_tap.
/// </summary>
public class TabController : Common.UI.Button
{
	public int tab_index_ = 0;

	public Action<int> callback_tap;

	//選択中
	private bool is_selected_ = false;

	[SerializeField]
	private GameObject selected_obj_;

	public bool is_selected { get { return is_selected_; } }

	public override bool push()
	{
		bool result = base.push();
		if (result && callback_tap != null)
		{
			ButtonManager button_manager = GameSystem.instance.button_manager;
			if (button_manager.send_button_) return false;
			button_manager.send_button_ = true;
			callback_tap(tab_index_);
		}
		return result;
	}

	/// <summary>
	/// Shows the tab as selected or not.
	/// </summary>
	public virtual void SetSelected(bool selected)
	{
		is_selected_ = selected;
		if (selected_obj_ != null) selected_obj_.SetActive(selected);
	}
}
