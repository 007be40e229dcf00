namespace CommonCostUI
{
	/// <summary>
	/// What a cost is paid in: an item kind's value is the item's master id (the memoria screen's
	/// symbol cost is taken from the held item of that id); stamina is no item.
	/// </summary>
	public enum CostKind
	{
		Stamina = 0,
		BattlePoint = CostKindUtility.kBattlePointItemId,
		StrengthenStone = CostKindUtility.kStrengthenStoneItemId,
		MagicStone = CostKindUtility.kMagicStoneItemId,
		SpeedrunPoint = CostKindUtility.kSpeedrunPointItemId,
	}

	/// <summary>
	/// Where the player's holding of each cost kind is kept.
	/// </summary>
	public static class CostKindUtility
	{
		//強化石
		public const int kStrengthenStoneItemId = 70200001;
		//魔法石
		public const int kMagicStoneItemId = 70400001;
		//アリーナメダル
		public const int kBattlePointItemId = 70800001;
		//スピードランポイント
		public const int kSpeedrunPointItemId = 71000002;

		/// <summary>
		/// The item id a cost kind is held as (0 for stamina, which is not an item).
		/// </summary>
		public static int ItemId(CostKind kind)
		{
			switch (kind)
			{
				case CostKind.BattlePoint: return kBattlePointItemId;
				case CostKind.StrengthenStone: return kStrengthenStoneItemId;
				case CostKind.MagicStone: return kMagicStoneItemId;
				case CostKind.SpeedrunPoint: return kSpeedrunPointItemId;
			}
			return 0;
		}

		/// <summary>
		/// How much of the kind the player holds.
		/// </summary>
		public static int Holding(CostKind kind)
		{
			UserParam user_param = GameSystem.instance.data_system.user_param;
			if (kind == CostKind.Stamina) return user_param.stamina;
			return user_param.get_item_count(ItemId(kind));
		}
	}
}
