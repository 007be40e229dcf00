namespace BattleParam
{
	/// <summary>
	/// 特性によるパラメーター
	/// Ability bonuses: the stat fields hold percentages (max HP, attack, defence, speed) or flat
	/// additions (critical rate and power, guard), and the extra fields the ability effects that
	/// have no stat of their own.
	/// </summary>
	[System.Serializable]
	public class AbilityParameterBase : CharacterParameterBase
	{
		public AbilityParameterBase() { }

		public AbilityParameterBase(AbilityParameterBase in_data) : base(in_data)
		{
			this.wait_time_    = in_data.wait_time_;
			this.recovery_     = in_data.recovery_;
			this.condition_    = in_data.condition_;
			this.damage_count_ = in_data.damage_count_;
			this.drop_coin     = in_data.drop_coin;
			this.drop_stone    = in_data.drop_stone;
		}

		public override object Clone()
		{
			return new AbilityParameterBase(this);
		}

		[UnityEngine.HeaderAttribute("待機時間の増減")]
		public int wait_time_;
		[UnityEngine.HeaderAttribute("回復量の増減(%)")]
		public int recovery_;
		[UnityEngine.HeaderAttribute("状態変化付与確率の増減(%)")]
		public int condition_;
		[UnityEngine.HeaderAttribute("被弾回数")]
		public int damage_count_;
		[UnityEngine.HeaderAttribute("コイン入手量の増加")]
		public int drop_coin;
		[UnityEngine.HeaderAttribute("強化石入手量の増加")]
		public int drop_stone;
	}
}
