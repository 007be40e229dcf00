/// <summary>
/// 衣装セット: the accessories and still that come with a costume.
/// </summary>
[System.Serializable]
public class DictionaryCostumeset
{
	/// <summary>
	/// Accessory id of an empty slot (not public: the saved master data holds the public fields,
	/// and a constant can't be set back).
	/// </summary>
	private const int EMPTY_ACCESSORY_ID = 210000000;

	public int costume_id;
	public int accesary1_id;
	public int accesary2_id;
	public int accesary3_id;
	public int accesary4_id;
	public int still_id;

	/// <summary>
	/// The look of the costume's character wearing it: body is the costume, accessories are the
	/// set's non-empty slots, hair the character's default.
	/// </summary>
	public AvatarParam GetAvatarParam()
	{
		AvatarParam avatar = new AvatarParam(GetCharacterId());
		avatar.body_id = costume_id;
		foreach (int accessory_id in new int[] { accesary1_id, accesary2_id, accesary3_id, accesary4_id })
		{
			// Ids whose last four digits are zero (0 and 210000000) mark an empty slot.
			if (accessory_id % 10000 != 0)
			{
				avatar.accessories_id_list.Add(accessory_id);
			}
		}
		return avatar;
	}

	/// <summary>
	/// Full character id of the costume: from the costume table when it has the costume,
	/// otherwise from the id digits (10000000 + the short character id).
	/// </summary>
	private int GetCharacterId()
	{
		DictionaryCostume costume = null;
		GameSystem game_system = GameSystem.instance;
		if (game_system != null && game_system.data_system != null)
		{
			costume = game_system.data_system.dictionary_data_system.deb_cos_list_.Find(_s => _s.weapon_id == costume_id);
		}
		if (costume != null)
		{
			return costume.character_id_;
		}
		return 10000000 + Utility.GetCharacterId_Short(costume_id);
	}

	public DictionaryCostumeset Clone()
	{
		return (DictionaryCostumeset)this.MemberwiseClone();
	}
}
