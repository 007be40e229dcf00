using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Weapon filter by attribute: the attribute buttons (one per Attribute, Non showing all) pick
/// which weapons RunFilter keeps; a pick calls push_call_back_ so the list is made again.
/// </summary>
public class MenuWeaponFilterPopup : MenuFilterPopup
{
	//属性ボタン(Attribute順、Nonはすべて)
	[SerializeField]
	private List<Common.UI.ButtonObj> attribute_buttons_ = new List<Common.UI.ButtonObj>();

	[SerializeField]
	private List<GameObject> selected_marks_ = new List<GameObject>();

	private Attribute selected_ = Attribute.Non;

	public Attribute selected { get { return selected_; } }

	public void Init()
	{
		for (int i = 0; i < attribute_buttons_.Count; i++)
		{
			Common.UI.ButtonObj button = attribute_buttons_[i];
			if (button == null) continue;
			button.SetDefaultMessage(gameObject, "PushAttribute" + (Attribute)i);
			button.state = ButtonState.Popup;
		}
		Select(Attribute.Non, false);
	}

	public void PushAttributeNon() { Select(Attribute.Non, true); }
	public void PushAttributeFire() { Select(Attribute.Fire, true); }
	public void PushAttributeWater() { Select(Attribute.Water, true); }
	public void PushAttributeWind() { Select(Attribute.Wind, true); }
	public void PushAttributeShine() { Select(Attribute.Shine, true); }
	public void PushAttributeDark() { Select(Attribute.Dark, true); }

	/// <summary>
	/// Keeps weapons of attribute (all when Non).
	/// </summary>
	public void Select(Attribute attribute, bool notify)
	{
		selected_ = attribute;
		for (int i = 0; i < selected_marks_.Count; i++)
		{
			if (selected_marks_[i] != null) selected_marks_[i].SetActive(i == (int)attribute);
		}
		if (notify) UpDateList();
	}

	public override List<UserEquipParam> RunFilter(List<UserEquipParam> in_list)
	{
		filter_list_.Clear();
		foreach (UserEquipParam data in in_list)
		{
			if (selected_ == Attribute.Non || data.attribute == selected_) filter_list_.Add(data);
		}
		return filter_list_;
	}
}
