/*
 * Fills the skill's name, level and description into whichever labels are assigned, then opens the
 * popup; the close button and the back key both play the same sound and close it.
 */
using UnityEngine;

/// <summary>
/// Popup with one skill's name, level and description; close_callback runs when it has closed.
/// </summary>
public class SkillDetailWindow : PopupBase
{
	[SerializeField]
	private UILabel name_label_;

	[SerializeField]
	private UILabel level_label_;

	[SerializeField]
	private UILabel text_label_;

	[SerializeField]
	private Common.UI.ButtonObj close_button_;

	private int skill_id_ = 0;
	private int skill_level_ = 0;

	public int skill_id { get { return skill_id_; } }
	public int skill_level { get { return skill_level_; } }

	public override void Awake()
	{
		base.Awake();
		// The button sends the message "PushCloseButton" to this object by name, so renaming that
		// method stops the button from closing the popup.
		if (close_button_ != null) close_button_.SetDefaultMessage(gameObject, "PushCloseButton");
	}

	/// <summary>
	/// Shows skill skill_id at level and opens.
	/// </summary>
	public void Open(int skill_id, int level)
	{
		skill_id_ = skill_id;
		skill_level_ = level;
		if (name_label_ != null) name_label_.text = Utility.GetName(skill_id);
		if (level_label_ != null) level_label_.text = "Lv." + level;
		if (text_label_ != null) text_label_.text = Utility.GetFlavor(skill_id, level);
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
		// The back key closes the popup exactly like the button, sound included.
		PushCloseButton();
	}
}
