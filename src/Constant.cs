/// <summary>
/// Named numbers of the battle calculations (magic-number ids, percent bases and array sizes).
/// </summary>
public static class Constant
{
	public const int NUMBER_0 = 0;
	public const int NUMBER_1 = 1;
	public const int NUMBER_2 = 2;
	public const int NUMBER_3 = 3;
	public const int NUMBER_4 = 4;
	public const int NUMBER_13 = 13;
	public const int NUMBER_14 = 14;
	public const int NUMBER_27 = 27;
	public const int NUMBER_28 = 28;
	public const int NUMBER_50 = 50;
	public const int NUMBER_57 = 57;
	public const int NUMBER_100 = 100;
	public const int NUMBER_10000 = 10000;

	/// <summary>
	/// Number of stats a skill's power reads (the three attack_correction entries).
	/// </summary>
	public const int kSKILL_POWER_PARAMETER_NUM = 3;
}
