using UnityEngine;

/// <summary>
/// スキル情報のアイコン1つ: shows a skill's icon and reports its skill ID when tapped.
/// </summary>
public class SkillIcon : MonoBehaviour
{
	[SerializeField]
	private MenuCommonIcon icon_;

	private int skill_id_ = 0;
	private Transform icon_transform_ = null;

	/// <summary>
	/// Called with the skill ID when the icon is tapped.
	/// </summary>
	public System.Action<int> call_back;

	/// <summary>
	/// The skill shown; 0 before SetIcon.
	/// </summary>
	public int skill_id
	{
		get { return skill_id_; }
	}

	/// <summary>
	/// Shows the icon of skill_id on this slot; icon_tf is the slot's own transform.
	/// </summary>
	public void SetIcon(int skill_id, Transform icon_tf)
	{
		skill_id_ = skill_id;
		icon_transform_ = icon_tf;
		if (icon_ != null)
		{
			icon_.enabled = true;
			icon_.SetIcon(skill_id, false);
		}
	}

	/// <summary>
	/// タップ時 (the NGUI click)
	/// </summary>
	public void OnClick()
	{
		if (call_back != null && skill_id_ != 0)
		{
			GameSystem.instance.sound_ctrl.PlaySE("se_co_0001", false);
			call_back(skill_id_);
		}
	}
}
