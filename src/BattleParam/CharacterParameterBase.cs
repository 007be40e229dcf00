namespace BattleParam
{
	/// <summary>
	/// 基礎ステータス
	/// The stats every battle character carries, with its size, pinch line, action count and
	/// resistances: the memoria (equipment) base, the ability bonuses and the working values of a
	/// character are all kept in this shape.
	/// </summary>
	[System.Serializable]
	public class CharacterParameterBase : ParamBase
	{
		public CharacterParameterBase() { }

		/// <summary>
		/// Copies every stat; the two resist tables are copied, not shared.
		/// </summary>
		public CharacterParameterBase(CharacterParameterBase in_data) : base(in_data)
		{
			this.height_         = in_data.height_;
			this.pinch_hp_       = in_data.pinch_hp_;
			this.action_count_   = in_data.action_count_;
			this.attribute_resist_parameter = in_data.attribute_resist_parameter.Clone();
			this.condition_resist_parameter = in_data.condition_resist_parameter.Clone();
		}

		/// <summary>
		/// A copy of the same runtime type, with its own resist tables.
		/// </summary>
		public override object Clone()
		{
			CharacterParameterBase work = MemberwiseClone() as CharacterParameterBase;
			work.attribute_resist_parameter = attribute_resist_parameter.Clone();
			work.condition_resist_parameter = condition_resist_parameter.Clone();
			return work;
		}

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
