/// <summary>
/// チェインボーナス: what a chain bonus does, how strongly and for how many turns.
/// </summary>
[System.Serializable]
public class DictionaryChainBonus
{
	public int id;
	public BattleChainBonusController.CHAIN_BONUS_TYPE type;
	public int chain_bonus_power;
	public int buff_turn;
}
