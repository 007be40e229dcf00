using System;
using UnityEngine;

/// <summary>
/// One entry of the gacha lineup: name, character name and stats, and its icon (set only when
/// the plate scrolls into view, SetIcon). A long press hands the entry's id to the callback.
/// </summary>
public class MenuGachaLineupPlate : MonoBehaviour
{
	[SerializeField]
	private UILabel name_label_;

	[SerializeField]
	private UILabel character_name_label_;

	[SerializeField]
	private UILabel hp_label_;

	[SerializeField]
	private UILabel atk_label_;

	[SerializeField]
	private UILabel def_label_;

	[SerializeField]
	private MenuCommonIcon icon_;

	private MenuGachaLineupData data_;
	private Action<int> on_long_press_;
	private int icon_id_ = -1;

	public MenuGachaLineupData data { get { return data_; } }

	public void SetPlate(MenuGachaLineupData data, Action<int> on_long_press)
	{
		data_ = data;
		on_long_press_ = on_long_press;
		icon_id_ = -1;
		if (name_label_ != null) name_label_.text = data.name_;
		if (character_name_label_ != null) character_name_label_.text = data.character_name_;
		if (hp_label_ != null) hp_label_.text = data.hp_.ToString();
		if (atk_label_ != null) atk_label_.text = data.atk_.ToString();
		if (def_label_ != null) def_label_.text = data.def_.ToString();
	}

	/// <summary>
	/// Sets the icon (once per entry).
	/// </summary>
	public void SetIcon()
	{
		if (data_ == null || icon_ == null || icon_id_ == data_.id_) return;
		icon_id_ = data_.id_;
		icon_.SetIcon(data_.id_, false);
	}

	/// <summary>
	/// Long press message (from the plate's LongPressNotifier).
	/// </summary>
	public void PushLongPlate()
	{
		if (data_ != null && on_long_press_ != null) on_long_press_(data_.id_);
	}
}
