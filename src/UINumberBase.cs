using UnityEngine;

/// <summary>
/// Base of the UI parts that show a number digit by digit (damage and count labels).
/// </summary>
public class UINumberBase : MonoBehaviour
{
	/// <summary>
	/// Number of digits of value written in radix (0 has one digit; the sign is not counted).
	/// </summary>
	protected int GetDigit(int value, int radix = 10)
	{
		if (radix < 2) radix = 10;
		long v = value < 0 ? -(long)value : value;
		int digit = 1;
		while (v >= radix)
		{
			v /= radix;
			digit++;
		}
		return digit;
	}

	/// <summary>
	/// The decimal digit of value at place (1 ones, 10 tens, 100 hundreds...).
	/// </summary>
	protected int GetDigitNumber(int value, int place)
	{
		if (place <= 0) return 0;
		long v = value < 0 ? -(long)value : value;
		return (int)((v / place) % 10);
	}
}
