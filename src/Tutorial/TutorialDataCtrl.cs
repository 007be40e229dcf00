using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Tutorial
{
	/// <summary>
	/// The tutorial's assets: load reads the list of bundles the tutorial needs (a text under
	/// data/tutorial/, one "folder,name" a line, # for comments), loadAssets downloads them before the
	/// tutorial starts. The loading screen shows progress, to which other loads add their own units
	/// (additional_waitings_to_be_loaded_, additional_loaded_count_).
	/// </summary>
	public class TutorialDataCtrl : MonoBehaviour
	{
		public const string LIST_PATH = "data/tutorial/";

		/// <summary>Progress units other loads add to the total.</summary>
		public int additional_waitings_to_be_loaded_ = 0;
		/// <summary>Progress units other loads have finished.</summary>
		public int additional_loaded_count_ = 0;

		readonly List<AssetsDataLoad.AssetsData> asset_list_ = new List<AssetsDataLoad.AssetsData>();
		bool is_load_ = false;
		bool is_load_assets_ = false;
		int loaded_count_ = 0;

		/// <summary>True once the list is read.</summary>
		public bool is_load { get { return is_load_; } }
		/// <summary>True once every listed bundle has been downloaded (or has failed).</summary>
		public bool is_load_assets { get { return is_load_assets_; } }
		/// <summary>Bundles the list names.</summary>
		public int asset_count { get { return asset_list_.Count; } }
		/// <summary>Listed bundles done.</summary>
		public int loaded_count { get { return loaded_count_; } }
		/// <summary>All units to wait for: the listed bundles and what other loads added.</summary>
		public int total_count { get { return asset_list_.Count + additional_waitings_to_be_loaded_; } }

		/// <summary>Share of the units done, 0 to 1 (1 when there is nothing to wait for).</summary>
		public float progress
		{
			get
			{
				int total = total_count;
				if (total <= 0)
				{
					return 1.0f;
				}
				return Mathf.Clamp01((float)(loaded_count_ + additional_loaded_count_) / total);
			}
		}

		/// <summary>Reads the list file in_name (under data/tutorial/).</summary>
		public void load(string in_name)
		{
			is_load_ = false;
			StartCoroutine(LoadListCoroutine(in_name));
		}

		/// <summary>Downloads every bundle of the list that is not downloaded yet.</summary>
		public void loadAssets()
		{
			is_load_assets_ = false;
			StartCoroutine(LoadAssetsCoroutine());
		}

		IEnumerator LoadListCoroutine(string in_name)
		{
			AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData {
				path = LIST_PATH,
				name = in_name,
				is_platform = false,
				callback = d => SetList(d.text),
			};
			yield return StartCoroutine(GameSystem.instance.assets_data_load.loadText(data));
			is_load_ = true;
		}

		void SetList(string in_text)
		{
			asset_list_.Clear();
			loaded_count_ = 0;
			foreach (string raw in in_text.Split('\n'))
			{
				string line = raw.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				string[] fields = line.Split(',');
				if (fields.Length < 2)
				{
					Debug.LogWarning("TutorialDataCtrl: bad line " + line);
					continue;
				}
				asset_list_.Add(new AssetsDataLoad.AssetsData {
					path = fields[0].Trim(),
					name = fields[1].Trim(),
					is_platform = true,
				});
			}
		}

		IEnumerator LoadAssetsCoroutine()
		{
			AssetsDataLoad assets_data_load = GameSystem.instance.assets_data_load;
			loaded_count_ = 0;
			// One at a time, so the progress moves evenly.
			foreach (AssetsDataLoad.AssetsData data in asset_list_)
			{
				if (!assets_data_load.IsLoadExists(data))
				{
					yield return StartCoroutine(assets_data_load.downloadAsset(data));
				}
				loaded_count_++;
			}
			is_load_assets_ = true;
		}
	}
}
