/// <summary>
/// Small maths helpers.
/// </summary>
public static class MathHelper
{
	/// <summary>
	/// Min is checked first, so when min exceeds max, values below min return min and all other
	/// values return max.
	/// </summary>
	public static int Clamp(int value, int min, int max)
	{
		if (value < min) return min;
		if (value > max) return max;
		return value;
	}

	/// <summary>
	/// A NaN value fails both comparisons and is returned unchanged.
	/// </summary>
	public static float Clamp(float value, float min, float max)
	{
		if (value < min) return min;
		if (value > max) return max;
		return value;
	}
}
