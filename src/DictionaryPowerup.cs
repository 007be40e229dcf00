using WebClient.Struct;

/// <summary>
/// 強化: num of the material master_id that raise a memoria to level.
/// </summary>
[System.Serializable]
public class DictionaryPowerup
{
	public int level;
	public int master_id;
	public int num;

	public DictionaryPowerup()
	{
	}

	public DictionaryPowerup(int in_level, DicPowerUp in_data)
	{
		level = in_level;
		master_id = in_data.master_id;
		num = in_data.num;
	}

	public DictionaryPowerup Clone()
	{
		return (DictionaryPowerup)this.MemberwiseClone();
	}
}
