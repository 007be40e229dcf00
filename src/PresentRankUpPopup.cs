using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tells that a character's affection rank went up: the character, the rank before and after,
/// and the present items the new rank brought. Check fills it and says whether there is
/// something to show.
/// </summary>
public class PresentRankUpPopup : PopupBase
{
	[SerializeField]
	private UILabel name_label_;

	[SerializeField]
	private UILabel rank_label_;

	[SerializeField]
	private UILabel item_label_;

	[SerializeField]
	private Common.UI.ButtonObj ok_button_;

	private WebClient.Struct.IntimacyResult data_;

	public WebClient.Struct.IntimacyResult data { get { return data_; } }
	public int before_rank { get; private set; }
	public int now_rank { get; private set; }

	public override void Awake()
	{
		base.Awake();
		if (ok_button_ != null) ok_button_.SetDefaultMessage(gameObject, "PushOkButton");
	}

	/// <summary>
	/// Fills the popup for data (rank before_rank to now_rank); with show_items the present
	/// items are listed. Returns whether there is a result to show.
	/// </summary>
	public bool Check(WebClient.Struct.IntimacyResult data, int before_rank, int now_rank, bool show_items)
	{
		data_ = data;
		this.before_rank = before_rank;
		this.now_rank = now_rank;
		if (data == null) return false;

		if (name_label_ != null) name_label_.text = GameSystem.instance.text_manager.GetTextData("character_name_" + (data.master_id % 100).ToString("D2")).text;
		if (rank_label_ != null) rank_label_.text = before_rank + " → " + now_rank;
		if (item_label_ != null)
		{
			string text = string.Empty;
			if (show_items && data.item != null)
			{
				foreach (WebClient.Struct.GetItemData item in data.item)
				{
					if (text.Length > 0) text += "\n";
					text += Utility.GetName(item.drop_id) + " x" + item.drop_cnt;
				}
			}
			item_label_.text = text;
		}
		return true;
	}

	public override void Open()
	{
		transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0006");
		base.Open();
	}

	public void PushOkButton()
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
		Close();
	}

	protected override void OnBackKey()
	{
		PushOkButton();
	}

	protected override void OnDespawned()
	{
		base.OnDespawned();
		// The owner adds its handler on every open.
		close_callback = null;
	}
}
