/// <summary>
/// 閲覧モードのエフェクト
/// </summary>
[System.Serializable]
public class DictionaryEffect
{
	public int weapon_id;
	public string icon_name = string.Empty;
	public string effect_name = string.Empty;

	/// <summary>
	/// A shallow copy is enough because the fields are an int and two immutable strings.
	/// </summary>
	public DictionaryEffect Clone()
	{
		return (DictionaryEffect)this.MemberwiseClone();
	}
}
