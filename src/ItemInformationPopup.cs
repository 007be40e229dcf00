using UnityEngine;

/// <summary>
/// Popup with one item's icon, name, description and the number held; close_callback runs
/// when it has closed.
/// </summary>
public class ItemInformationPopup : PopupBase
{
	[SerializeField]
	private MenuCommonIcon icon_;

	[SerializeField]
	private UILabel name_label_;

	[SerializeField]
	private UILabel flavor_label_;

	[SerializeField]
	private UILabel count_label_;

	[SerializeField]
	private Common.UI.ButtonObj close_button_;

	private int master_id_ = 0;
	private bool is_started_ = false;

	public int master_id { get { return master_id_; } }

	/// <summary>
	/// Readies the popup (callers may run it before Unity does).
	/// </summary>
	public void Start()
	{
		if (is_started_) return;
		is_started_ = true;
		if (close_button_ != null) close_button_.SetDefaultMessage(gameObject, "PushCloseButton");
	}

	public void Open(int master_id)
	{
		Start();
		master_id_ = master_id;
		if (icon_ != null) icon_.SetIcon(master_id, false);
		if (name_label_ != null) name_label_.text = Utility.GetName(master_id);
		if (flavor_label_ != null) flavor_label_.text = Utility.GetFlavor(master_id);
		if (count_label_ != null) count_label_.text = GameSystem.instance.data_system.user_param.get_item_count(master_id).ToString();
		transform.localScale = new Vector3(1.0f, 0.0f, 1.0f);
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0006");
		base.Open();
	}

	public void PushCloseButton()
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0003");
		Close();
	}

	protected override void OnBackKey()
	{
		PushCloseButton();
	}

	protected override void OnDespawned()
	{
		base.OnDespawned();
		// Owners add their handlers on every open.
		close_callback = null;
	}
}
