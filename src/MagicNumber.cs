/// <summary>
/// Ids of entries in the magic number master data (DictionaryDataSystem.GetMagicNumberDictionary).
/// </summary>
public static class MagicNumber
{
	public enum MasterIndex
	{
		/// <summary>
		/// No entry (an invalid key).
		/// </summary>
		Dummy = 0,
		/// <summary>
		/// Base sale value of a dismantled symbol, by symbol rarity 1 to 6.
		/// </summary>
		SYMBOL_DISMANTL_BASE_1 = 63,
		SYMBOL_DISMANTL_BASE_2 = 64,
		SYMBOL_DISMANTL_BASE_3 = 65,
		SYMBOL_DISMANTL_BASE_4 = 66,
		SYMBOL_DISMANTL_BASE_5 = 67,
		SYMBOL_DISMANTL_BASE_6 = 68,
	}
}
