/// <summary>
/// A strategy character icon finished its HP gauge animation.
/// </summary>
public delegate void StrategyEndHPGaugeCallBack();
