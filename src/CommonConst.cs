/// <summary>
/// Constants shared by the screens.
/// </summary>
public static class CommonConst
{
	/// <summary>
	/// Kind of a master id's data (Utility.GetDictionaryKind): the same numbers as GameDefine.TYPE.
	/// </summary>
	public enum DATA_KIND
	{
		NONE = 0,
		CHARACTER = (int)GameDefine.TYPE.CHARACTER,
		EQUIP_COSTUME = (int)GameDefine.TYPE.COSTUME,
		EQUIP_WEAPON = (int)GameDefine.TYPE.WEAPON,
		SYMBOL = (int)GameDefine.TYPE.SYMBOL,
		ITEM = (int)GameDefine.TYPE.ITEM,
	}
}
