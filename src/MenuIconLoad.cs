/*
 * Loads one platform asset bundle of icon textures, writes each texture as a PNG under the local
 * data folder, then unloads the bundle. LoadIcon fetches the shared loader from GameSystem and
 * starts LoadAssetBundle, which hands the bundle to the loader with LoadAssetCallBack as its
 * completion handler, waits for it, and finally calls the stored callback. asset_data_path_ and
 * asset_data_name_ must be set before LoadIcon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

/// <summary>
/// チャレンジ用アイコン読み込み
/// </summary>
public class MenuIconLoad : MonoBehaviour {
	protected AssetsDataLoad			assets_data_load_;
	protected GameSystem				game_system_;

	bool								is_load_;
	public bool							file_check_;						// ファイルが存在するか

	public string						asset_data_path_ = string.Empty;	// アセットパス
	public string						asset_data_name_ = string.Empty;	// アセットファイル名

	protected Action					callback_ = null;					// 終了時コールバック

	/// <summary>
	/// アイコンのロード
	/// </summary>
	/// <param name="callback"></param>
	public void LoadIcon (Action callback = null) {
		callback_ = callback;

		game_system_ = GameSystem.instance;
		assets_data_load_ = game_system_.assets_data_load;

		// The object is activated first because StartCoroutine needs an active GameObject.
		gameObject.SetActive (true);
		StartCoroutine(LoadAssetBundle ());
	}

	/// <summary>
	/// アセットバンドルのロード
	/// </summary>
	/// <returns>The asset bundle.</returns>
	private IEnumerator LoadAssetBundle() {
		AssetsDataLoad.AssetsData[] data_list = new AssetsDataLoad.AssetsData[]{
			new AssetsDataLoad.AssetsData{
				path			= asset_data_path_,
				name			= asset_data_name_,
				is_platform		= true,
				callback		= LoadAssetCallBack,
				is_end          =false
			}
		};
		
		yield return null;

		foreach (var data in data_list) {
			yield return null;

			var path = assets_data_load_.getLocalPath(data) + data.name;

			// file_check_ forces a load even when no local file exists; it is cleared after one
			// use, so the next call depends on the file check again.
			if (UtilityIO.File.IsExists(path) || file_check_) {
				// 画像ファイルが存在する場合アセットデータローディング開始

				yield return null;
				StartCoroutine (assets_data_load_.loadAsset(data));

				is_load_ = true;
				file_check_ = false;
			} else {
				// 画像ファイルが存在しない場合、ロードを行わない
				is_load_ = false;
			}
		}

		yield return null;

		// 読み込み終了まで待機
		if(is_load_) {
			while (true) {
				bool is_end = true;
				foreach (var data in data_list) {
					if (data.is_end == false) {
						is_end = false;
					}
				}
				if (is_end) {
					break;
				}
				yield return null;
			}
		}

		// The callback runs whether or not a load happened, so on its own it does not tell the
		// caller that icons were written.
		if(callback_ != null) {
			callback_();
		}
	}

	/// <summary>
	/// 読み込み後処理
	/// </summary>
	/// <param name="in_data"></param>
	protected void LoadAssetCallBack(AssetsDataLoad.AssetsData in_data) {
		if (!in_data.is_load) {
			StartCoroutine (UnLoadAsset (in_data));
			return;
		}
		// Each texture is saved as <local path>data/<bundle name>/<texture name>, and the folder
		// is created when missing.
		var folder_pass = UtilityIO.getLocalPath () + "data/" + in_data.name + "/";
		if (!System.IO.Directory.Exists (folder_pass)) {
			Directory.CreateDirectory (folder_pass);
		}

		foreach(Texture2D texture in in_data.assets_list) {
			folder_pass = UtilityIO.getLocalPath() + "data/" + in_data.name + "/";
			UtilityIO.File.Write.Binary(folder_pass, texture.name, texture.EncodeToPNG());
		}	
		
		StartCoroutine(UnLoadAsset(in_data));
		return;
	}

	IEnumerator UnLoadAsset(AssetsDataLoad.AssetsData in_data) {
		if(in_data.asset_bundle != null) {
			// Unload(false) frees the bundle but leaves already loaded objects alive;
			// UnloadUnusedAssets below then releases those no longer referenced.
			in_data.asset_bundle.Unload(false);
		}

		in_data.assets_list.Clear();
		in_data = null;

		yield return null;

		var operation = Resources.UnloadUnusedAssets();
		while (true) {
			if (operation.isDone) {
				break;
			}
			yield return null;
		}
	}
}
