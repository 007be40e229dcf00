/// <summary>
/// The forces of a battle as indexes of the kizuna gauges (BattleDataSystem.kizuna_gauge), the
/// same as KizunaGaugeTarget: the player's force first, then the enemy's.
/// </summary>
public enum PLAYER_PARTY_NUM
{
	PLAYER_FORCE1 = 0,
	ENEMY_FORCE1 = 1,
}
