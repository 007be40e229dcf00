using System.Collections.Generic;

/// <summary>
/// キャラクターのマスターデータ: personality and the status bonuses (in percent) of the
/// character.
/// </summary>
[System.Serializable]
public class DictionaryCharacter
{
	public int id;
	public CharacterPersonality personality;
	public int hp;
	public int attack;
	public int defence;
	public int speed;
	public int penetration;
	public int guard_rate;
	public int critical_rate;
	public int critical_power;
	/// <summary>
	/// Rates of the passive actions (passive_action_rate of the master data).
	/// </summary>
	public List<int> dialog_type_num = new List<int>();
	public string icon_name = string.Empty;

	public DictionaryCharacter Clone()
	{
		DictionaryCharacter temp = (DictionaryCharacter)this.MemberwiseClone();
		temp.dialog_type_num = new List<int>(dialog_type_num);
		return temp;
	}
}
