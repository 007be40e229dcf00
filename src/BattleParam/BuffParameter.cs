namespace BattleParam
{
	/// <summary>
	/// バフ・デバフ・状態異常の1件
	/// One condition on a character: its kind, the turns left, its power and who gave it. A value
	/// type, so a changed entry must be written back into its list.
	/// </summary>
	[System.Serializable]
	public struct BuffParameter
	{
		/// <summary>
		/// 状態の種類
		/// </summary>
		public ConditionKind Condition_Mark;

		/// <summary>
		/// 残りターン数
		/// </summary>
		public int BuffTurn;

		/// <summary>
		/// 効果量
		/// </summary>
		public int Condition_Power;

		/// <summary>
		/// 付与したキャラクター (null when nobody, e.g. a chain bonus or a restored backup without caster)
		/// </summary>
		public CharacterControl Employer;
	}
}
