/// <summary>
/// アリーナの称号ランク: the score from which it is reached and the medals a win gives.
/// </summary>
[System.Serializable]
public class DictionaryArenaRank
{
	public int rank;
	public int score;
	public int medal;

	public DictionaryArenaRank Clone()
	{
		return (DictionaryArenaRank)this.MemberwiseClone();
	}
}
