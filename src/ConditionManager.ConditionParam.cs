public partial class ConditionManager
{
	/// <summary>
	/// 状態の性質: one row of the condition table (m_conditionParamList), how a condition kind
	/// behaves. Not to be confused with BattleParam.ConditionParam, a condition a skill gives.
	/// </summary>
	public class ConditionParam
	{
		/// <summary>状態の種類</summary>
		public ConditionKind m_conditionKind;
		/// <summary>バフかデバフか</summary>
		public BuffDeBuffType m_type;
		/// <summary>アイコンにターン数と効果量のどちらを出すか</summary>
		public IconRenderType icon_type;
		/// <summary>いつ働くか (e.g. after acting for damage over time)</summary>
		public BuffDeBuffBehaviorType m_behavior;
		/// <summary>ターンを減らす時期</summary>
		public DecrementType m_decrement_type;
		/// <summary>ダメージを与える状態か</summary>
		public bool m_isHitEffectType;
		/// <summary>何をもって1ターンとするか</summary>
		public DecrementTurnType m_decTurnType;
		/// <summary>重ねて付与された時の扱い</summary>
		public ConditionAddType m_addType;
		/// <summary>抵抗値の欄</summary>
		public CONDITION_RESIST_KIND m_resist;
	}
}
