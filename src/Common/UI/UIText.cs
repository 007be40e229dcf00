namespace Common.UI
{
	/// <summary>
	/// Text lookups for the UI classes: the localised text of a key, or the key itself when the
	/// text data has no entry for it (so the screen still names what it shows).
	/// </summary>
	public static class UIText
	{
		public static TextManager.TextData GetData(string key)
		{
			if (string.IsNullOrEmpty(key)) return null;
			GameSystem game_system = GameSystem.instance;
			if (game_system == null || game_system.text_manager == null) return null;
			return game_system.text_manager.GetTextData(key);
		}

		public static string Get(string key)
		{
			TextManager.TextData data = GetData(key);
			if (data != null && data.text != null) return data.text;
			return key ?? string.Empty;
		}

		/// <summary>
		/// Sets a label to the text of key (and its font when the text data names one).
		/// </summary>
		public static void SetLabel(UILabel label, string key)
		{
			if (label == null) return;
			TextManager.TextData data = GetData(key);
			if (data != null)
			{
				label.text = data.text;
				if (data.font_ != null) label.bitmapFont = data.font_;
			}
			else
			{
				label.text = key ?? string.Empty;
			}
		}
	}
}
