/// <summary>
/// What a gacha capsule holds.
/// </summary>
public class MenuGachaSelectedListData
{
	/// <summary>
	/// Item kinds of the gacha results (GameDefine.ITEM_KIND): costumes and weapons.
	/// </summary>
	public static class Kind
	{
		public const int costume = (int)GameDefine.ITEM_KIND.ITEM_KIND_COSTUME;
		public const int weapon = (int)GameDefine.ITEM_KIND.ITEM_KIND_WEAPON;
	}
}
