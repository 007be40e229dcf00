/// <summary>
/// ユーザーランク: the exp to reach it and the stamina, arena points and friends it allows.
/// </summary>
[System.Serializable]
public class DictionaryUserRank
{
	public int user_rank;
	public int exp;
	public int stamina;
	public int arena;
	public int friend;

	public DictionaryUserRank Clone()
	{
		return (DictionaryUserRank)this.MemberwiseClone();
	}
}
