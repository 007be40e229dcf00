/// <summary>
/// 絆ゲージの持ち主; the value indexes BattleDataSystem.kizuna_gauge.
/// </summary>
public enum KizunaGaugeTarget
{
	kPLAYER = 0,
	kENEMY = 1,
}
