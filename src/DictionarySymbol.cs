using WebClient.Struct;

/// <summary>
/// 秘石（シンボル）のマスターデータ: the server row, with its texts.
/// </summary>
[System.Serializable]
public class DictionarySymbol
{
	// Text keys of the effect names, indexed by effect type (GameDefine.SYMBOL_MAIN_PARAM):
	// the percent types 7 to 10 share the names of 1 to 4.
	private static readonly string[] effect_name_keys = new string[]
	{
		string.Empty,		// 0 無効
		"hp",				// 1 HP
		"attack",			// 2 攻撃力
		"defence",			// 3 防御力
		"speed",			// 4 スピード
		"critical_rate",	// 5 クリティカル率
		"critical_damage",	// 6 クリティカルダメージ
		"hp",				// 7 HP(%)
		"attack",			// 8 攻撃力(%)
		"defence",			// 9 防御力(%)
		"speed",			// 10 スピード(%)
	};

	public DicSymbol symbol = new DicSymbol();

	public string GetSymbolName()
	{
		return Utility.GetName(symbol.symbol_id);
	}

	public string GetSymbolFlavorText()
	{
		return Utility.GetFlavor(symbol.symbol_id);
	}

	public int GetSymbolRarity()
	{
		return symbol.rarity;
	}

	/// <summary>
	/// Name of the main effect; empty for an unknown effect type.
	/// </summary>
	public string GetMainEffectName()
	{
		int type = symbol.main_effect_type;
		if (type <= 0 || type >= effect_name_keys.Length)
		{
			return string.Empty;
		}
		TextManager.TextData text_data = GameSystem.instance.text_manager.GetTextData(effect_name_keys[type]);
		return (text_data == null) ? string.Empty : text_data.text;
	}

	/// <summary>
	/// Main effect at in_level of in_max_level, as shown: value * level / max level, with "%" for
	/// the percent types (7 and above).
	/// </summary>
	public string GetMainEffectValue(int in_level, int in_max_level)
	{
		float value = symbol.main_effect_value;
		if (in_max_level > 0)
		{
			value = value * in_level / in_max_level;
		}
		string text = value.ToString();
		if (symbol.main_effect_type >= (int)GameDefine.SYMBOL_MAIN_PARAM.SYMBOL_MAIN_PARAM_HP_MULTIPLIER)
		{
			text += "%";
		}
		return text;
	}

	public DictionarySymbol Clone()
	{
		return (DictionarySymbol)this.MemberwiseClone();
	}
}
