using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 装備品モデルの読み込みと取り付け
/// Loads the parts of an equipment model (weapon, accessory) and, for a character, puts each part
/// under the locator of the body its SetObject names.
/// </summary>
public class ModelPrefabLoader : MonoBehaviour
{
	private CharacterResourcesManager manager_;

	/// <summary>
	/// Locators found so far, by name; cleared when the body changes.
	/// </summary>
	private Dictionary<string, Transform> locator_dic_ = new Dictionary<string, Transform>();

	private int loading_count_ = 0;

	/// <summary>
	/// True while a LoadAvatarModel is running.
	/// </summary>
	public bool is_loading
	{
		get { return loading_count_ > 0; }
	}

	/// <summary>
	/// Ties the loader to the character whose body the parts go on.
	/// </summary>
	public void Init(CharacterResourcesManager manager)
	{
		manager_ = manager;
		LocatorReset();
	}

	/// <summary>
	/// Forgets the locators found, for a new body.
	/// </summary>
	public void LocatorReset()
	{
		locator_dic_.Clear();
	}

	/// <summary>
	/// Puts on every loaded part of every equipment in the list.
	/// </summary>
	public void Set(List<AvatarEquipment> equipment_list)
	{
		if (equipment_list == null)
		{
			return;
		}
		foreach (AvatarEquipment equipment in equipment_list)
		{
			if (equipment == null)
			{
				continue;
			}
			foreach (SetObject set_object in equipment.setObjectList)
			{
				if (set_object.is_downloaded)
				{
					SetObject(set_object);
				}
			}
		}
	}

	/// <summary>
	/// Puts one part on the character: spawned through the character (so its spring bones join),
	/// placed under its locator (the character itself when the body has none) with the part's
	/// offset and angle. Returns the part, or null when it has no model.
	/// </summary>
	public Transform SetObject(SetObject set_object)
	{
		if (set_object == null || set_object.set_gameobject == null)
		{
			return null;
		}
		Transform parent = GetLocator(set_object.set_kind);
		Transform part;
		if (manager_ != null)
		{
			part = manager_.SetEquipment(set_object.set_gameobject.transform);
		}
		else
		{
			part = Object.Instantiate(set_object.set_gameobject).transform;
		}
		part.SetParent(parent, false);
		part.localPosition = set_object.set_position;
		part.localEulerAngles = set_object.set_angle;
		part.localScale = Vector3.one;
		Utility.SetLayerAll(part, LayerMask.NameToLayer("Character"));
		Utility.FindSetShader(part);
		return part;
	}

	/// <summary>
	/// Loads the parts of an equipment model that are not loaded yet; is_loading is true until
	/// done.
	/// </summary>
	public IEnumerator LoadAvatarModel(AvatarEquipment equipment)
	{
		loading_count_++;
		if (equipment != null && !equipment.is_downloaded && equipment.setObjectList.Count > 0)
		{
			AssetsDataLoad.AssetsData data = equipment.GetAssetsData();
			yield return StartCoroutine(GameSystem.instance.assets_data_load.loadAsset(data));
		}
		loading_count_--;
	}

	private Transform GetLocator(LocatorKind kind)
	{
		string name = kind.ToString();
		Transform locator;
		if (!locator_dic_.TryGetValue(name, out locator) || locator == null)
		{
			Transform root = (manager_ != null && manager_.body_tf != null) ? manager_.body_tf : transform;
			locator = Utility.GetChildTrans(root, name);
			if (locator == null)
			{
				locator = manager_ != null ? manager_.transform : transform;
			}
			locator_dic_[name] = locator;
		}
		return locator;
	}
}
