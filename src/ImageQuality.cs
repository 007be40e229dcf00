/// <summary>
/// 画質. The values are the quality levels handed to QualitySettings (GameSystem.SetQuality) and the
/// indices of the option plate's buttons, lowest first.
/// </summary>
public enum ImageQuality
{
	Low = 0,
	Middle = 1,
	High = 2,
}
