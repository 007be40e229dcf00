/// <summary>
/// 合成（交換）レシピ: material_num of material_id give result_num of result_id.
/// </summary>
[System.Serializable]
public class DictionaryExchange
{
	public int recipe_id;
	public int material_id;
	public int material_num;
	public int result_id;
	public int result_num;

	public DictionaryExchange Clone()
	{
		return (DictionaryExchange)this.MemberwiseClone();
	}
}
