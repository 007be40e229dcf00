namespace BattleParam
{
	/// <summary>
	/// ドロップアイテム
	/// Drops of one enemy. The three lists run in step: entry i is item item_id[i] of rarity
	/// reality[i], count item_count[i]. An item id of 0 in the first slot means no drop.
	/// </summary>
	[System.Serializable]
	public class DropItem
	{
		public System.Collections.Generic.List<int> item_id = new System.Collections.Generic.List<int>();
		public System.Collections.Generic.List<int> reality = new System.Collections.Generic.List<int>();
		public System.Collections.Generic.List<int> item_count = new System.Collections.Generic.List<int>();
	}
}
