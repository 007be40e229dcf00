/// <summary>
/// アイテムのマスターデータ
/// </summary>
[System.Serializable]
public class DictionaryItem
{
	public int id;
	public string item_name = string.Empty;
	public int rarity;
	public int icon_id;

	/// <summary>
	/// A shallow copy is enough because every field is an int or an immutable string.
	/// </summary>
	public DictionaryItem Clone()
	{
		return (DictionaryItem)this.MemberwiseClone();
	}
}
