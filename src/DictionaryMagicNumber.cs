/// <summary>
/// 調整用の数値: the id-th number of the magic number list (see MagicNumber for the ids).
/// </summary>
[System.Serializable]
public class DictionaryMagicNumber
{
	public int id;
	public int magic_namber_num;
}
