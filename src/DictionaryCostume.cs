/// <summary>
/// 衣装（メモリア）のマスターデータ
/// </summary>
[System.Serializable]
public class DictionaryCostume : DictionaryEquipBase
{
	public int avatar_id_;
	/// <summary>
	/// Full character id (10000000 + the short id) of the character who wears the costume.
	/// </summary>
	public int character_id_;
	public CostumeCategory category_;

	public override DictionaryEquipBase Clone()
	{
		DictionaryCostume temp = (DictionaryCostume)this.MemberwiseClone();
		CopyListsTo(temp);
		return temp;
	}
}
