namespace BattleParam
{
	/// <summary>
	/// 状態異常耐性
	/// One resistance percentage per CONDITION_RESIST_KIND slot (3 attack down, 25 healing
	/// invalid, 36 dead...); the server's ailment types address slot (type - 100).
	/// </summary>
	[System.Serializable]
	public class ConditionResistParameter
	{
		/// <summary>
		/// Number of slots in the table (not public: the saved master data holds the public
		/// fields, and a constant can't be set back).
		/// </summary>
		private const int kSLOT_COUNT = (int)CONDITION_RESIST_KIND.eMAX_COUNT;

		public int[] condition_resist = new int[kSLOT_COUNT];

		public ConditionResistParameter Clone()
		{
			ConditionResistParameter work = new ConditionResistParameter();
			work.condition_resist = (int[])condition_resist.Clone();
			return work;
		}
	}
}
