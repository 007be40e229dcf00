using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 感情アイコンの管理
/// Loads the emotional icon prefabs once and hands them out by EmotionalKind value
/// (icon_object_list_[kind]).
/// </summary>
public class EmotionalManager : MonoBehaviour
{
	public const string kASSET_PATH = "AssetBundle/Emotional/";
	public const string kASSET_NAME = "emotional";

	/// <summary>
	/// Prefab of each icon, indexed by EmotionalKind value.
	/// </summary>
	public List<GameObject> icon_object_list_ = new List<GameObject>();

	private bool is_load_ = false;
	private bool is_loading_ = false;

	public bool is_load
	{
		get { return is_load_; }
	}

	/// <summary>
	/// Starts loading the icons unless they are loaded or loading; watch is_load.
	/// </summary>
	public void LoadEmotional()
	{
		if (is_load_ || is_loading_)
		{
			return;
		}
		is_loading_ = true;
		StartCoroutine(LoadCoroutine());
	}

	private IEnumerator LoadCoroutine()
	{
		int kind_count = System.Enum.GetValues(typeof(EmotionalKind)).Length;
		GameObject[] icons = new GameObject[kind_count];

		AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData();
		data.path = kASSET_PATH;
		data.name = kASSET_NAME;
		data.is_platform = true;
		data.callback = (AssetsDataLoad.AssetsData in_data) =>
		{
			if (in_data.assets_list == null)
			{
				return;
			}
			// An icon prefab is named after its kind ("emotional_Heart" or "Heart").
			foreach (Object obj in in_data.assets_list)
			{
				GameObject prefab = obj as GameObject;
				if (prefab == null || prefab.GetComponent<EmotionalControl>() == null)
				{
					continue;
				}
				foreach (EmotionalKind kind in System.Enum.GetValues(typeof(EmotionalKind)))
				{
					string kind_name = kind.ToString();
					if (prefab.name == kind_name || prefab.name.EndsWith("_" + kind_name))
					{
						icons[(int)kind] = prefab;
					}
				}
			}
		};
		yield return StartCoroutine(GameSystem.instance.assets_data_load.loadAsset(data));

		// A kind the bundle lacks gets an empty icon of its name, so asking for it shows nothing
		// rather than failing.
		icon_object_list_.Clear();
		for (int i = 0; i < kind_count; i++)
		{
			if (icons[i] == null)
			{
				GameObject empty_icon = new GameObject("emotional_" + ((EmotionalKind)i).ToString());
				empty_icon.AddComponent<EmotionalControl>();
				empty_icon.SetActive(false);
				empty_icon.transform.SetParent(transform, false);
				icons[i] = empty_icon;
			}
			icon_object_list_.Add(icons[i]);
		}

		is_loading_ = false;
		is_load_ = true;
	}
}
