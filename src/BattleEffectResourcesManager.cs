using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 戦闘エフェクトのリソース管理
/// Collects which effect prefabs the battle needs from which effect bundle (AddList), loads those
/// bundles (Load) and files the prefabs in effect_data_, the table the effect controls spawn from.
/// </summary>
public class BattleEffectResourcesManager : MonoBehaviour
{
	/// <summary>
	/// Folder of the effect bundles.
	/// </summary>
	public const string kASSET_PATH = "AssetBundle/Effect/";

	/// <summary>
	/// エフェクトのルックアップテーブル
	/// </summary>
	public BattleEffectData effect_data_ = new BattleEffectData();

	/// <summary>
	/// Wanted effect names by bundle name, in the order they were asked for.
	/// </summary>
	private Dictionary<string, List<string>> load_list_ = new Dictionary<string, List<string>>();

	/// <summary>
	/// Bundles already read, so a later Load reads only new ones.
	/// </summary>
	private HashSet<string> loaded_bundles_ = new HashSet<string>();

	/// <summary>
	/// Stand-ins made for effects that their bundle did not hold, kept to destroy on Unload.
	/// </summary>
	private List<GameObject> placeholders_ = new List<GameObject>();

	private IEnumerator load_col_ = null;
	private bool is_load_ = true;

	/// <summary>
	/// False from Load until every listed bundle has been read.
	/// </summary>
	public bool is_load
	{
		get { return is_load_; }
	}

	/// <summary>
	/// Asks for the effect effect_name out of the bundle bundle_name; repeats are ignored.
	/// </summary>
	public void AddList(string bundle_name, string effect_name)
	{
		if (string.IsNullOrEmpty(bundle_name) || string.IsNullOrEmpty(effect_name))
		{
			return;
		}
		List<string> names;
		if (!load_list_.TryGetValue(bundle_name, out names))
		{
			names = new List<string>();
			load_list_.Add(bundle_name, names);
		}
		if (!names.Contains(effect_name))
		{
			names.Add(effect_name);
			// A bundle read before does not hold a name asked for after it, so it is read again.
			if (!effect_data_.Contains(effect_name))
			{
				loaded_bundles_.Remove(bundle_name);
			}
		}
	}

	/// <summary>
	/// Starts reading every listed bundle not read yet; is_load turns true when all are done.
	/// </summary>
	public void Load()
	{
		if (load_col_ != null)
		{
			StopCoroutine(load_col_);
		}
		is_load_ = false;
		load_col_ = LoadCoroutine();
		StartCoroutine(load_col_);
	}

	private IEnumerator LoadCoroutine()
	{
		AssetsDataLoad assets_data_load = GameSystem.instance.assets_data_load;
		List<AssetsDataLoad.AssetsData> data_list = new List<AssetsDataLoad.AssetsData>();

		foreach (KeyValuePair<string, List<string>> pair in load_list_)
		{
			if (loaded_bundles_.Contains(pair.Key))
			{
				continue;
			}
			List<string> names = pair.Value;
			AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData();
			data.path = kASSET_PATH;
			data.name = pair.Key;
			data.is_platform = true;
			data.callback = (AssetsDataLoad.AssetsData in_data) => { SetLoadedEffects(in_data, names); };
			data_list.Add(data);
			loaded_bundles_.Add(pair.Key);
		}

		foreach (AssetsDataLoad.AssetsData data in data_list)
		{
			StartCoroutine(assets_data_load.loadAsset(data));
		}

		while (true)
		{
			bool is_end = true;
			foreach (AssetsDataLoad.AssetsData data in data_list)
			{
				if (data.is_end == false)
				{
					is_end = false;
				}
			}
			if (is_end)
			{
				break;
			}
			yield return null;
		}

		// Any wanted effect the bundles did not hold gets an empty prefab of its name, so playing
		// it shows nothing instead of failing.
		foreach (KeyValuePair<string, List<string>> pair in load_list_)
		{
			foreach (string effect_name in pair.Value)
			{
				if (!effect_data_.Contains(effect_name))
				{
					GameObject placeholder = new GameObject(effect_name);
					placeholder.SetActive(false);
					placeholder.transform.SetParent(transform, false);
					placeholders_.Add(placeholder);
					effect_data_.AddEffect(effect_name, placeholder.transform);
				}
			}
		}

		load_col_ = null;
		is_load_ = true;
	}

	/// <summary>
	/// Files the wanted prefabs of a loaded bundle.
	/// </summary>
	private void SetLoadedEffects(AssetsDataLoad.AssetsData in_data, List<string> names)
	{
		if (in_data.assets_list == null)
		{
			return;
		}
		foreach (Object obj in in_data.assets_list)
		{
			GameObject prefab = obj as GameObject;
			if (prefab != null && names.Contains(prefab.name))
			{
				effect_data_.AddEffect(prefab.name, prefab.transform);
			}
		}
	}

	/// <summary>
	/// Forgets every listed and loaded effect; runs before each battle's characters are made.
	/// </summary>
	public void Unload()
	{
		if (load_col_ != null)
		{
			StopCoroutine(load_col_);
			load_col_ = null;
		}
		load_list_.Clear();
		loaded_bundles_.Clear();
		effect_data_.Clear();
		foreach (GameObject placeholder in placeholders_)
		{
			if (placeholder != null)
			{
				Destroy(placeholder);
			}
		}
		placeholders_.Clear();
		is_load_ = true;
	}
}
