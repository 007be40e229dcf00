/*
 * Shows an icon texture that comes from an asset bundle. LoadTexture checks whether the bundle is
 * already local. If it is not, the lazily added AssetBundleLoad downloads it, and OpenBunfle then
 * has AssetBundleOpen write the bundle's textures out as PNG files. Both paths end in
 * LoadCallBack. LoadCoroutine waits on AssetBundleOpen's static deploy callbacks until file_path_
 * plus file_name_ exists and the bundle is no longer deploying. It then reads the bytes on a
 * worker thread, puts them on texture_, hides indicator_ and invokes call_back_. load_bundle's
 * asset_data_path and asset_data_name must be set before LoadTexture is called.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;

/// <summary>
/// AssetBundleLoad、AssetBundleOpenコンポーネントと対にして使うと良い
/// </summary>
public class AssetBundleIcon : MonoBehaviour {
	/// <summary>
	/// Invoked at the end of LoadCoroutine, after the new texture has been placed on texture_. When
	/// it is null, nothing is notified.
	/// </summary>
	public Action call_back_;

	[SerializeField]
	UITexture texture_ = null;

	[SerializeField]
	GameObject indicator_ = null;

	public string file_name_ = string.Empty;
	public string file_path_ = string.Empty;

	private AssetBundleOpen open_bundle_ =null;
	private AssetBundleLoad load_bundle_ =null;

	public AssetBundleOpen open_bundle {
		get {
			if (open_bundle_ == null) {
				// Adding the component on first access runs its Awake at that moment, so it picks
				// up GameSystem's loader before any method of it is called.
				open_bundle_ = gameObject.AddComponent<AssetBundleOpen>();
			}
			return open_bundle_;
		}
	}
	public AssetBundleLoad load_bundle {
		get {
			if (load_bundle_ == null) {
				// Created on first use, like open_bundle. Its Awake takes GameSystem's
				// assets_data_load before LoadTexture reads its path and name.
				load_bundle_ = gameObject.AddComponent<AssetBundleLoad>();
			}
			return load_bundle_;
		}
	}

	public UITexture ui_texture
	{
		get {
			return texture_;
		}
	}

	/// <summary>
	/// AssetBundleLoad、AssetBundleOpenコンポーネントを使用して
	/// テクスチャイメージを読み込む
	/// </summary>
	public void LoadTexture() {
		AssetsDataLoad asset_load = GameSystem.instance.assets_data_load;
		// This record is built only to ask the loader whether the bundle is already present
		// locally. AssetBundleLoad repeats the same file and IsLoadExists checks before it
		// downloads.
		AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData() { path = load_bundle.asset_data_path, name = load_bundle.asset_data_name, is_platform = true, is_end=false};
		if (!UtilityIO.File.IsExists(asset_load.getLocalPath(data)+data.name) || !asset_load.IsLoadExists(data)) 
        {
			// Download path: LoadAsset calls OpenBunfle when it finishes, and OpenBunfle reaches
			// LoadCallBack only after the PNG files have been written.
			load_bundle.LoadAsset (OpenBunfle);
		} else {
			LoadCallBack ();
		}
		if (indicator_ != null) {
			indicator_.SetActive (true);
		}
	}

	/// <summary>
	/// アセットを解凍して表示する
	/// </summary>
	void OpenBunfle() {
		// AssetBundleLoad assigns asset_data before it runs its callback, so this passes the array
		// that was just loaded.
		open_bundle.Open2DTexture (load_bundle.asset_data, LoadCallBack);
	}

	/// <summary>
	/// コルーチンを生成する
	/// </summary>
	void LoadCallBack() {
		GameSystem.instance.coroutine_manager.Run(LoadCoroutine (), null, null);
	}

	/// <summary>
	/// アイコンの有無を切り替える
	/// </summary>
	public void SetEnabled(bool in_enabled) {
		texture_.enabled = in_enabled;
	}

	/// <summary>
	/// 保存した画像を読み込んでuitextureにセットする
	/// </summary>
	/// <returns></returns>
	IEnumerator LoadCoroutine() {
		var game_system = GameSystem.instance;
		string path = UtilityIO.getLocalPath() + file_path_;
		// Waits when the PNG is missing or its bundle is still being written. The key path+name
		// matches the one AssetBundleOpen uses for deploying_bundle_name_ and on_deployed_.
		if (!File.Exists(path + file_name_) || open_bundle.IsDeploying(load_bundle.asset_data_path, load_bundle.asset_data_name))
        {
			// ダウンロード、解凍を待つ
			bool deployed = false;
			open_bundle.RegistCallbackOnDeployed(load_bundle.asset_data_path+load_bundle.asset_data_name, ()=> {deployed = true;});
			while (!deployed)
            {
                yield return null;
            }
		}

		// テクスチャ読み込み
		ThreadFileCtrl thread_file_ctrl = game_system.thread_file_ctrl;
		ThreadFile thread_file = thread_file_ctrl.FileReadBytes(path, file_name_);
		while (true) {
			if (thread_file.is_end) {
				break;
			}
			yield return null;
		}
		// The bytes are copied into a fresh array of the same length before they are decoded.
		byte[] tex_bytes = new byte[thread_file.bytes.Length];
		System.Buffer.BlockCopy(thread_file.bytes, 0, tex_bytes, 0, thread_file.bytes.Length);
		// 128x128 is only a starting size, because LoadImage resizes the texture to match the
		// decoded image.
		Texture2D tex2d = new Texture2D(128, 128, TextureFormat.RGBA32, false);
		tex2d.LoadImage (tex_bytes);
		texture_.mainTexture = tex2d;
        if (indicator_ != null) 
        {
			// The indicator that LoadTexture turned on is hidden here, once the texture is in
			// place.
			indicator_.SetActive (false);
		}
        if (call_back_ != null)
        {
			call_back_();
		}
	}

    /// <summary>
    /// アイコンの色を変更する。
    /// </summary>
    /// <param name="color"></param>
    public void SetColor(Color color)
    {
        this.texture_.color = color;
    }

    /// <summary>
    /// アイコンの深度を変更する。
    /// </summary>
    /// <param name="set_depth">Depth</param>
    public void SetDepth(int set_depth)
    {
        this.texture_.GetComponent<UIWidget>().depth = set_depth;
    }
	/// <summary>
	/// アイコンのサイズを変更する。
	/// </summary>
	/// <param name="set_width">幅</param>
	/// <param name="set_height">高さ</param>
	public void SetScale(int set_width,int set_height)
	{
		this.texture_.GetComponent<UIWidget>().width = set_width;
		this.texture_.GetComponent<UIWidget>().height = set_height;
	}

	public bool indicatorEnabled
	{
		get {
			return indicator_ != null && indicator_.activeInHierarchy;
		}
		set {
			if (indicator_!=null) {
				indicator_.SetActive (value);
			}
		}
	}
}
