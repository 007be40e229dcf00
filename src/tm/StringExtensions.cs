namespace tm.Extensions
{
	/// <summary>
	/// Markup for log and label strings: NGUI colour codes ([rrggbb]...[-]) and bold ([b]...[/b]);
	/// Large puts the text in rich-text size tags.
	/// </summary>
	public static class StringExtensions
	{
		public static string Color(this string text, string rrggbb)
		{
			return "[" + rrggbb + "]" + text + "[-]";
		}

		public static string Red(this string text)
		{
			return text.Color("ff0000");
		}

		public static string Green(this string text)
		{
			return text.Color("00ff00");
		}

		public static string Blue(this string text)
		{
			return text.Color("0000ff");
		}

		public static string Bold(this string text)
		{
			return "[b]" + text + "[/b]";
		}

		public static string Large(this string text)
		{
			return "<size=20>" + text + "</size>";
		}
	}
}
