using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The model parts of one character (bodies, faces, hair, accessories), its height class and how
/// it reacts to each costume category. Each part is looked up by its id.
/// </summary>
public class ResourcesAvatar : ScriptableObject
{
	/// <summary>
	/// 身長の区分
	/// </summary>
	public enum ModelType
	{
		kLow = 0,
		kMiddle = 1,
		kHight = 2,
	}

	/// <summary>
	/// Short character id (the full id minus 10000000).
	/// </summary>
	public int character_id;
	public ModelType height_type = ModelType.kMiddle;

	public List<AvatarEquipment> body_list = new List<AvatarEquipment>();
	public List<AvatarEquipment> face_list = new List<AvatarEquipment>();
	public List<AvatarEquipment> hair_list = new List<AvatarEquipment>();
	public List<AvatarEquipment> accessory_list = new List<AvatarEquipment>();

	/// <summary>
	/// Reaction to each costume category: entry i is for CostumeCategory value i + 1. Categories
	/// without an entry give Normal.
	/// </summary>
	public List<CharacterReaction> category_reaction = new List<CharacterReaction>();

	private Dictionary<int, AvatarEquipment> body_data_dictionary_;
	private Dictionary<int, AvatarEquipment> face_data_dictionary_;
	private Dictionary<int, AvatarEquipment> hair_data_list_data_dictionary_;
	private Dictionary<int, AvatarEquipment> accessory_data_list_data_dictionary_;

	public Dictionary<int, AvatarEquipment> body_data_dictionary { get { return GetDictionary(body_list, ref body_data_dictionary_); } }
	public Dictionary<int, AvatarEquipment> face_data_dictionary { get { return GetDictionary(face_list, ref face_data_dictionary_); } }
	public Dictionary<int, AvatarEquipment> hair_data_list_data_dictionary { get { return GetDictionary(hair_list, ref hair_data_list_data_dictionary_); } }
	public Dictionary<int, AvatarEquipment> accessory_data_list_data_dictionary { get { return GetDictionary(accessory_list, ref accessory_data_list_data_dictionary_); } }

	public CharacterReaction GetCharacterReaction(CostumeCategory category)
	{
		int index = (int)category - 1;
		if (index < 0 || index >= category_reaction.Count)
		{
			return CharacterReaction.Normal;
		}
		return category_reaction[index];
	}

	/// <summary>
	/// The table of a part list by id, built again when the list has changed size. With several
	/// parts of one id, the first is kept.
	/// </summary>
	private static Dictionary<int, AvatarEquipment> GetDictionary(List<AvatarEquipment> list, ref Dictionary<int, AvatarEquipment> cache)
	{
		if (cache == null || cache.Count != CountDistinct(list))
		{
			cache = new Dictionary<int, AvatarEquipment>();
			foreach (AvatarEquipment equipment in list)
			{
				if (equipment != null && !cache.ContainsKey(equipment.id))
				{
					cache.Add(equipment.id, equipment);
				}
			}
		}
		return cache;
	}

	private static int CountDistinct(List<AvatarEquipment> list)
	{
		HashSet<int> ids = new HashSet<int>();
		foreach (AvatarEquipment equipment in list)
		{
			if (equipment != null)
			{
				ids.Add(equipment.id);
			}
		}
		return ids.Count;
	}
}
