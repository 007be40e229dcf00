using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The model parts of one character (bodies, faces, hair, accessories), its height class and how
/// it reacts to each costume category. Each part is looked up by its id in a table made from the
/// registered parts; a part that is not registered is loaded from the game's resources
/// (ResourcesData/AvatarParts/&lt;id&gt;) the first time it is asked for.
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
	/// Model parts by id. Reading an id that the table lacks loads that part from the resources
	/// and keeps it.
	/// </summary>
	public class PartTable : Dictionary<int, AvatarEquipment>
	{
		public const string kRESOURCES_PATH = "ResourcesData/AvatarParts/";

		public new AvatarEquipment this[int in_id]
		{
			get
			{
				AvatarEquipment part;
				if (!TryGetValue(in_id, out part))
				{
					part = Resources.Load<AvatarEquipment>(kRESOURCES_PATH + in_id);
					if (part != null && part.id == 0)
					{
						part.id = in_id;
					}
					Debug.LogWarning("ResourcesAvatar: part " + in_id + " is not registered; loaded from the resources.");
					base[in_id] = part;
				}
				return part;
			}
			set { base[in_id] = value; }
		}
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

	[System.NonSerialized]
	private PartTable body_data_dictionary_;
	[System.NonSerialized]
	private PartTable face_data_dictionary_;
	[System.NonSerialized]
	private PartTable hair_data_list_data_dictionary_;
	[System.NonSerialized]
	private PartTable accessory_data_list_data_dictionary_;

	public PartTable body_data_dictionary { get { return GetTable(body_list, ref body_data_dictionary_); } }
	public PartTable face_data_dictionary { get { return GetTable(face_list, ref face_data_dictionary_); } }
	public PartTable hair_data_list_data_dictionary { get { return GetTable(hair_list, ref hair_data_list_data_dictionary_); } }
	public PartTable accessory_data_list_data_dictionary { get { return GetTable(accessory_list, ref accessory_data_list_data_dictionary_); } }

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
	/// The table of a part list, made on first use. With several parts of one id, the first is
	/// kept.
	/// </summary>
	private static PartTable GetTable(List<AvatarEquipment> list, ref PartTable cache)
	{
		if (cache == null)
		{
			cache = new PartTable();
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
}
