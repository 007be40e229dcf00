using UnityEngine;

/// <summary>
/// スキルのレベル別説明の1行: what the skill does at one level, lit when the owned level has
/// reached it.
/// </summary>
public class SkillInformationDetail : MonoBehaviour
{
	[SerializeField]
	private UILabel level_label_;

	[SerializeField]
	private UILabel detail_label_;

	[SerializeField]
	private Color reached_color_ = Color.white;

	[SerializeField]
	private Color not_reached_color_ = new Color(0.5f, 0.5f, 0.5f, 1f);

	/// <summary>
	/// The level this row describes.
	/// </summary>
	public int level { get; private set; }

	/// <summary>
	/// True when the owned level is at or above this row's level.
	/// </summary>
	public bool is_reached { get; private set; }

	/// <summary>
	/// 攻撃スキルの行
	/// </summary>
	public void SetLevelDetail(int owned_level, int row_level, MotionAttackData data)
	{
		SetLevelDetail(owned_level, row_level, data.skill_id);
	}

	/// <summary>
	/// 友情スキル・特性の行
	/// </summary>
	public void SetLevelDetail(int owned_level, int row_level, int skill_id)
	{
		level = row_level;
		is_reached = owned_level >= row_level;

		Color color = is_reached ? reached_color_ : not_reached_color_;
		if (level_label_ != null)
		{
			level_label_.text = "Lv" + row_level.ToString();
			level_label_.color = color;
		}
		if (detail_label_ != null)
		{
			detail_label_.text = Utility.GetFlavor(skill_id, row_level);
			detail_label_.color = color;
		}
	}
}
