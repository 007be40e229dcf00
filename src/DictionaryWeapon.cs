using System.Collections.Generic;

/// <summary>
/// 武器のマスターデータ
/// </summary>
[System.Serializable]
public class DictionaryWeapon : DictionaryEquipBase
{
	/// <summary>
	/// Names of the weapon attributes (the values of attribute).
	/// </summary>
	public static class ATTRIBUTE
	{
		public const Attribute kNONE = Attribute.Non;
		public const Attribute kFIRE = Attribute.Fire;
		public const Attribute kWATER = Attribute.Water;
		public const Attribute kWIND = Attribute.Wind;
		public const Attribute kSHINE = Attribute.Shine;
		public const Attribute kDARK = Attribute.Dark;
	}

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
