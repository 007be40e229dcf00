/// <summary>
/// 閲覧モードの背景. weapon_id 0 or below means no picture (the background camera shows).
/// </summary>
[System.Serializable]
public class DictionaryBack
{
	public int weapon_id;
	public string icon_name = string.Empty;
	/// <summary>
	/// Asset name of the background sprite.
	/// </summary>
	public string sprite_text_ = string.Empty;

	public DictionaryBack Clone()
	{
		return (DictionaryBack)this.MemberwiseClone();
	}
}
