/// <summary>
/// Tests whether two Axises flag values share at least one set bit.
/// </summary>
public static class AxisUtility
{
	public static bool ContainsAxis(this Axises left, Axises right)
	{
		return (left & right) != 0;
	}
}
