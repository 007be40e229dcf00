/// <summary>
/// Definitions shared by the dictionary tables.
/// </summary>
public static class DictionaryCommon
{
	/// <summary>
	/// ダイアログログ種別 (log_type of the battle dialog master data); same values as the global
	/// DIALOG_LOG_TYPE_ID.
	/// </summary>
	public enum DIALOG_LOG_TYPE_ID
	{
		kNON = 0,
		kACTION_PLAYER_TO_ENEMY = 1,
		kRECEIVE_PLAYER_TO_ENEMY = 2,
		kRECEIVE_SKILL_HEALING = 3,
		kRECEIVE_PLAYER_TO_PLAYER = 4,
		kACTION_ENEMY_TO_ENEMY = 5,
		kBATTLE_START = 6,
		kMAX = 7,
	}
}
