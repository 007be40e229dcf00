namespace BattleParam
{
	/// <summary>
	/// スキル威力の参照パラメーター
	/// Which stat a skill's power reads (player_attack_kind_), from whom (target_), and the rate in
	/// percent applied to it (player_attack_correction_).
	/// </summary>
	[System.Serializable]
	public class SkillPowerParameterBase
	{
		[UnityEngine.HeaderAttribute("参照パラメーター")]
		public COMMAND_SKILL_PARAMETER player_attack_kind_;

		[UnityEngine.HeaderAttribute("参照対象")]
		public COMMAND_SKILL_PARAMETER_TARGET target_;

		[UnityEngine.HeaderAttribute("威力(%)")]
		public int player_attack_correction_;
	}
}
