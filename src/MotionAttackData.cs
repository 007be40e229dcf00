/*
 * Extends the shared motion attack data with skill kind, wait and charge turns and target, and
 * builds text keys from skill_id for the skill's name and description.
 */
using UnityEngine;

/// <summary>
/// モーション攻撃データ
/// </summary>
[System.Serializable]
public class MotionAttackData : MotionAttackDataBase
{
	//16---スキル種別
	[Header("スキル種別")]
	public SkillKind skillKind;

	//7----スキル発動待機時間
	[Header("スキル待機ターン")]
	public int skill_wait_time = 0;

	//8----チャージタイム
	[Header("チャージタイム")]
	public int chage_time = 0;
	

	[Header("ターゲット")]
	public MotionTarget attackTarget;     

	/// <summary>
	/// Looks up "skill_name_" plus skill_id in the game's text manager on each read, returning an
	/// empty string when there is no entry.
	/// </summary>
	public string SkillName
	{
		get
		{
			TextManager.TextData text_data = null;

			text_data = GameSystem.instance.text_manager.GetTextData("skill_name_" + skill_id);

			if (text_data != null)
			{
				return text_data.text;
			}

			return string.Empty;
		}

	}

	public string SkillDescriptionKey
	{
		get
		{
			return "skill_flavor_text_" + skill_id;
		}
	}


	public MotionAttackData Clone()
	{
		return MemberwiseClone() as MotionAttackData;
	}

}
