using WebClient.Struct;

/// <summary>
/// 覚醒コスト: the server row as it is.
/// </summary>
[System.Serializable]
public class DictionaryAwakeCost
{
	public DicAwakeCost cost_item = new DicAwakeCost();

	public DictionaryAwakeCost Clone()
	{
		return (DictionaryAwakeCost)this.MemberwiseClone();
	}
}
