/// <summary>
/// 親密度ランク: the intimacy from which rank_id is reached.
/// </summary>
[System.Serializable]
public class DictionaryIntimacyRank
{
	public int rank_id;
	public int intimacy;

	public DictionaryIntimacyRank Clone()
	{
		return (DictionaryIntimacyRank)this.MemberwiseClone();
	}
}
