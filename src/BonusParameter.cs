/// <summary>
/// One status bonus: which status and by how much.
/// </summary>
[System.Serializable]
public class BonusParameter
{
	public CHARACTER_PARAMETER type;
	public int num;
}
