/*
 * Describes one texture wanted from an asset bundle, built only from strings and flags. Every
 * member except on_loaded is set once in the constructor. It derives the lookup keys, the folder
 * where deployed copies live, and the AssetsDataLoad.AssetsData used to request the bundle.
 */
using UnityEngine;
using System;

// 外部からのRequestのまとめ用クラス
// このクラスを作るのにはすべてstringなので外部からのデータはリソースに依存しない
public class TextureRequest
{
    public enum BundleType
    {
        Icon,
        Banner,
        Still,
    }

    public TextureRequest(string bundle_path, string bundle_name, string file_name, bool allow_hold_on_memory, bool need_deploy)
    {
        this.bundle_path = bundle_path;
        this.bundle_name = bundle_name;
        this.file_name = file_name;
        this.allow_hold_on_memory = allow_hold_on_memory;
        this.need_deploy = need_deploy;
    }

    public Action<TextureRequest, Texture2D> on_loaded { get; set; }
    public string bundle_name
    {
        get;
        private set;
    }
    public string file_name
    {
        get;
        private set;
    }
    public string bundle_path
    {
        get;
        private set;
    }
    public string folder_path
    {
        // Example: bundle_name "icon" gives getDeployedAssetsPath() + "icon/".
        get { return UtilityIO.getDeployedAssetsPath() + bundle_name + "/"; }
    }

    // 所有しているプロパティから
    // アセットバンドルリストに同じパスでロードしてもらう為のAssetsDataLoad.AssetsDataを作成しRequestBundlesLoadで使用する
    public AssetsDataLoad.AssetsData CreateBundleRequest()
    {
        AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData();
        data.path = bundle_path;
        data.name = bundle_name;
        // Always flagged platform-specific.
        data.is_platform = true;
        return data;
    }

    public string texture_key
    {
        // Example: bundle_path "ui/", bundle_name "icon", file_name "a" gives "ui/icon/a"; nothing
        // is inserted between bundle_path and bundle_name, so bundle_path must end in a separator.
        get { return bundle_path + bundle_name + "/" + file_name; }
    }

    public string texture_key_without_file_name
    {
        // The same key without the file name, so every file of one bundle shares this prefix.
        get { return bundle_path + bundle_name + "/"; }
    }

    public bool allow_hold_on_memory
    {
        get;
        private set;
    }

    public bool need_deploy
    {
        get;
        private set;
    }
}
