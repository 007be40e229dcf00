namespace BattleParam
{
	/// <summary>
	/// 基礎ステータス
	/// The stats every battle character carries: the memoria (equipment) base, the ability bonuses
	/// and the working values of a character are all kept in this shape.
	/// </summary>
	[System.Serializable]
	public class CharacterParameterBase
	{
		public CharacterParameterBase() { }

		/// <summary>
		/// Copies every stat; the two resist tables are copied, not shared.
		/// </summary>
		public CharacterParameterBase(CharacterParameterBase in_data)
		{
			this.max_hp_         = in_data.max_hp_;
			this.attack_         = in_data.attack_;
			this.defense_        = in_data.defense_;
			this.speed_          = in_data.speed_;
			this.critical_rate_  = in_data.critical_rate_;
			this.critical_power_ = in_data.critical_power_;
			this.penetration_    = in_data.penetration_;
			this.guard_rate_     = in_data.guard_rate_;
			this.height_         = in_data.height_;
			this.pinch_hp_       = in_data.pinch_hp_;
			this.action_count_   = in_data.action_count_;
			this.attribute_resist_parameter = in_data.attribute_resist_parameter.Clone();
			this.condition_resist_parameter = in_data.condition_resist_parameter.Clone();
		}

		/// <summary>
		/// A copy of the same runtime type, with its own resist tables.
		/// </summary>
		public virtual object Clone()
		{
			CharacterParameterBase work = MemberwiseClone() as CharacterParameterBase;
			work.attribute_resist_parameter = attribute_resist_parameter.Clone();
			work.condition_resist_parameter = condition_resist_parameter.Clone();
			return work;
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

		/// <summary>
		/// Model height in centimetres (140 for the human models).
		/// </summary>
		public int height_;

		/// <summary>
		/// Percent of max HP at or below which the character counts as in a pinch.
		/// </summary>
		public int pinch_hp_;

		/// <summary>
		/// For enemies the number of actions per turn; in the ability block the actions taken.
		/// </summary>
		public int action_count_;

		[UnityEngine.HeaderAttribute("属性耐性")]
		public AttributeResistParameter attribute_resist_parameter = new AttributeResistParameter();

		[UnityEngine.HeaderAttribute("状態異常耐性")]
		public ConditionResistParameter condition_resist_parameter = new ConditionResistParameter();
	}
}
