public partial class Utility
{
	/// <summary>
	/// Dictionary kinds of a master id (GetDictionaryKind) as integer constants, for switches on
	/// the kind: ARMOR is the costume.
	/// </summary>
	public static class DICTIONARY_KIND
	{
		public const int CHARACTER = (int)GameDefine.TYPE.CHARACTER;
		public const int ARMOR = (int)GameDefine.TYPE.COSTUME;
		public const int WEAPON = (int)GameDefine.TYPE.WEAPON;
		public const int SYMBOL = (int)GameDefine.TYPE.SYMBOL;
		public const int ITEM = (int)GameDefine.TYPE.ITEM;
	}
}
