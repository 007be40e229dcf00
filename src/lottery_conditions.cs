/// <summary>
/// チェインボーナスの抽選条件1件: the bonus joins the draw only when the value named by
/// conditions compares to conditions_power as use_purpose says.
/// </summary>
[System.Serializable]
public class lottery_conditions
{
	public BattleChainBonusController.CHAIN_BONUS_CONDITION conditions;
	public int conditions_power;
	public BattleChainBonusController.CHAIN_BONUS_PURPOSE use_purpose;
}
