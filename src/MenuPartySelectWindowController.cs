/*
 * Party select window controller that moves the created window under a set parent and gives it its
 * own icon spacing before the base class fills it.
 */
using UnityEngine;

public class MenuPartySelectWindowController : MenuSelectWindowController
{
	[SerializeField]
	private int equip_icon_space_;

	[SerializeField]
	protected Transform friend_icon_prefab_;

	[SerializeField]
	protected Transform window_parent_;

	public override void CreateWindow(SelectUnitCallBack icon_call_back = null)
	{
		base.CreateWindow(icon_call_back);
		SetWindowParent(window_parent_);
	}

	public override void SetWindowItem(SelectWindowMode mode)
	{
		window_mode_ = mode;
		// Spacing is set before the base call, so it is already in place when base.SetWindowItem
		// runs.
		window_.icon_space_ = equip_icon_space_;
		base.SetWindowItem(mode);
	}

	private void Start()
	{
	}
}
