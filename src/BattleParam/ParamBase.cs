namespace BattleParam
{
	/// <summary>
	/// 基本ステータス
	/// The eight stats that equipment, its master data top values and characters all have.
	/// </summary>
	[System.Serializable]
	public class ParamBase
	{
		public ParamBase() { }

		public ParamBase(ParamBase in_data)
		{
			this.max_hp_         = in_data.max_hp_;
			this.attack_         = in_data.attack_;
			this.defense_        = in_data.defense_;
			this.speed_          = in_data.speed_;
			this.critical_rate_  = in_data.critical_rate_;
			this.critical_power_ = in_data.critical_power_;
			this.penetration_    = in_data.penetration_;
			this.guard_rate_     = in_data.guard_rate_;
		}

		/// <summary>
		/// A copy of the same runtime type.
		/// </summary>
		public virtual object Clone()
		{
			return MemberwiseClone();
		}

		[UnityEngine.HeaderAttribute("最大HP")]
		public int max_hp_;
		[UnityEngine.HeaderAttribute("攻撃力")]
		public int attack_;
		[UnityEngine.HeaderAttribute("防御力")]
		public int defense_;
		[UnityEngine.HeaderAttribute("素早さ")]
		public int speed_;
		[UnityEngine.HeaderAttribute("会心率")]
		public int critical_rate_;
		[UnityEngine.HeaderAttribute("会心威力")]
		public int critical_power_;
		[UnityEngine.HeaderAttribute("貫通率")]
		public int penetration_;
		[UnityEngine.HeaderAttribute("ガード率")]
		public int guard_rate_;
	}
}
