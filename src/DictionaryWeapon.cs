using System.Collections.Generic;

/// <summary>
/// 武器のマスターデータ
/// </summary>
[System.Serializable]
public class DictionaryWeapon : DictionaryEquipBase
{
	public Weapon weapon_kind;
	public Attribute attribute;
	/// <summary>
	/// Attack attributes of the weapon (attack_type of the master data).
	/// </summary>
	public List<int> attack_type_ = new List<int>();

	public override DictionaryEquipBase Clone()
	{
		DictionaryWeapon temp = (DictionaryWeapon)this.MemberwiseClone();
		CopyListsTo(temp);
		temp.attack_type_ = new List<int>(attack_type_);
		return temp;
	}
}
