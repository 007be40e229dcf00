/// <summary>
/// アクセサリのマスターデータ: which body places the accessory takes.
/// </summary>
[System.Serializable]
public class DictionaryAccessory
{
	public int accesary_id;
	public bool hat;
	public bool hair;
	public bool face;
	public bool mouth;
	public bool back;
	public bool hip;
	public bool wrist;
	public bool hair_style;
	public int equip_place;

	/// <summary>
	/// True when both accessories take at least one same place, so they cannot be worn together.
	/// </summary>
	public bool CheckConflict(DictionaryAccessory other)
	{
		if (other == null)
		{
			return false;
		}
		return (hat && other.hat)
			|| (hair && other.hair)
			|| (face && other.face)
			|| (mouth && other.mouth)
			|| (back && other.back)
			|| (hip && other.hip)
			|| (wrist && other.wrist)
			|| (hair_style && other.hair_style);
	}

	public DictionaryAccessory Clone()
	{
		return (DictionaryAccessory)this.MemberwiseClone();
	}
}
