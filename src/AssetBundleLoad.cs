/*
 * Downloads one asset bundle, named by asset_data_path and asset_data_name, through the shared
 * AssetsDataLoad and reports completion through a single callback. LoadAsset stores the callback
 * and starts LoadAssetBundle. That coroutine skips the download when the local file exists and the
 * loader knows it; otherwise it waits until every entry's is_end is true. Afterwards, asset_data
 * and is_load tell the caller what was fetched.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// AssetsDataLoadを使用したファイルDLをする。
/// </summary>
public class AssetBundleLoad : MonoBehaviour {
	public Action end_load_callback_;

	private bool file_check_ = false;
	private AssetsDataLoad assets_data_load_ = null;
	private AssetsDataLoad.AssetsData[] asset_data_ = null;
	private string asset_data_path_ = string.Empty;
	private string asset_data_name_ = string.Empty;
	private bool is_load_ = false;

	/// <summary>
	/// アセット管理機能クラス
	/// </summary>
	public AssetsDataLoad assets_data_load {
		get {
			return assets_data_load_;
		}
	}

	/// <summary>
	/// アセットフォルダのパス
	/// </summary>
	public string asset_data_path {
		get {
			return asset_data_path_;
		}
		set{
			asset_data_path_ = value;
		}
	}

	/// <summary>
	/// アセットバンドルの名前
	/// </summary>
	public string asset_data_name {
		get {
			return asset_data_name_;
		}
		set{
			asset_data_name_ = value;
		}
	}

	/// <summary>
	/// データ一時情報
	/// </summary>
	public AssetsDataLoad.AssetsData[] asset_data { get { return asset_data_; } }

	/// <summary>
	/// 読み込みを行ったかどうか
	/// </summary>
	public bool is_load{get{return is_load_;}}

	void Awake() {
		if (assets_data_load_ == null) {
			assets_data_load_ = GameSystem.instance.assets_data_load;
		}
	}

	/// <summary>
	/// 読み込みを開始
	/// </summary>
	/// <param name="callback"></param>
	/// <returns></returns>
	public void LoadAsset(Action callback=null) {
		// Each call replaces the previously stored callback.
		end_load_callback_ = callback;
		StartCoroutine (LoadAssetBundle ());
	}

	private IEnumerator LoadAssetBundle() {
		AssetsDataLoad.AssetsData[] data_list = new AssetsDataLoad.AssetsData[] { new AssetsDataLoad.AssetsData { path =asset_data_path, name = asset_data_name , is_platform = true, is_end = false } };//数は好きに指定して下さい
		foreach (AssetsDataLoad.AssetsData data in data_list) {
			// Downloads when the file is missing, when file_check_ forces a recheck, or when the
			// loader has no record of the bundle.
			if (!UtilityIO.File.IsExists(assets_data_load_.getLocalPath(data)+data.name) || file_check_ || !assets_data_load.IsLoadExists(data)) {
				yield return StartCoroutine (assets_data_load_.loadAsset(data));
				is_load_ = true;
				file_check_ = false;
			} else {
				// When nothing is fetched, is_load stays false, but asset_data is still set and
				// the callback still runs.
				is_load_ = false;
			}
		}

		if (is_load_) {
			// 処理終了待ち
			while(true){
				bool is_end = true;
				foreach (AssetsDataLoad.AssetsData data in data_list) {
					if (!data.is_end) {
						is_end = false;
					}
				}
				if (is_end) {
					break;
				}
				yield return null;
			}
		}

		// Assigned before the callback runs, so a caller such as AssetBundleIcon.OpenBunfle reads
		// the fresh array.
		asset_data_ = data_list;
		if (end_load_callback_ != null) {
			end_load_callback_ ();
		}
	}
}
