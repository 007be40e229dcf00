/// <summary>
/// 閲覧モードのポーズ
/// </summary>
[System.Serializable]
public class DictionaryPose
{
	public int weapon_id;
	public string icon_name = string.Empty;
	public string motion_name = string.Empty;

	/// <summary>
	/// A shallow copy is enough because every field is an int or an immutable string.
	/// </summary>
	public DictionaryPose Clone()
	{
		return (DictionaryPose)this.MemberwiseClone();
	}
}
