/*
 * Loads asset bundles through the shared loader and files each loaded asset in a per-type store,
 * keyed by bundle name plus asset name, so callers can fetch typed assets with GetAssetData. Awake
 * creates one store per managed type and splits the types: those deriving from MonoBehaviour
 * become component types, the rest become other types. It also builds a sprite-name-to-atlas map
 * from the serialized common atlases. A GameObject is filed under the first component type it
 * carries, otherwise under GameObject. Any other asset is filed under the type matching its exact
 * runtime type, otherwise under UnityEngine.Object. is_loading stays true while any requested
 * bundle's is_end is false.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//メニュー画面の読み込み漏れによるCrash対策を含む設計の練習に作ったクラス。
//利用する場合は、想定していた動きをしなかったり、求める処理パフォーマンスが出ない場合があるので注意。
public class MenuResourceManager : MonoBehaviour
{
    /// <summary>
    /// Each type gets its own store in Awake. The component check goes through the types in list
    /// order and the first match wins, so the order here matters.
    /// </summary>
    private List<Type> managing_types_ = new List<Type>()
    {
        typeof(UIAtlas), // CommonAtlas
        typeof(Texture), // 各プレファブ
        typeof(Material),// 各プレファブ
        typeof(Shader),  // 各プレファブ
        typeof(GameObject), // 各プレファブ
        typeof(UnityEngine.Object),  // 各プレファブ
    };
    private List<Type> managing_component_types_ = new List<Type>();
    private List<Type> managing_other_types_ = new List<Type>();

    // CommonAtlasが持つスプライトと格納されたアトラスのペア。処理の都合上、重複しないスプライト名を持たせてください。
    private Dictionary<string, UIAtlas> common_sprite_atlas_pairs_ = new Dictionary<string, UIAtlas>();

    [SerializeField]
    private List<UIAtlas> common_atlases_;

    // 読み込まれた全データ。読み込めるデータ型はmanaging_types_に定義されたもの。
    private Dictionary<Type, Dictionary<string, UnityEngine.Object>> loaded_asset_store_ = new Dictionary<Type, Dictionary<string, UnityEngine.Object>>();

    /// <summary>
    /// Requests are kept after they finish. This is what lets repeated requests be rejected and
    /// lets is_loading check every request.
    /// </summary>
    private List<AssetsDataLoad.AssetsData> called_bundles_ = new List<AssetsDataLoad.AssetsData>();

    public bool is_loading
    {
        get { return called_bundles_.Any(data => !data.is_end); }
    }

    public void LoadAssetBundle(string in_path, string in_file_name, Action in_callback)
    {
        // A repeated path and name pair only logs a warning, and its callback is not invoked.
        if (called_bundles_.Any(data => data.path == in_path && data.name == in_file_name))
        {
            Debug.LogWarning("Try to load same AssetBundle. " + in_path + in_file_name);
            return;
        }

        var load_data = new AssetsDataLoad.AssetsData()
        {
            path = in_path,
            name = in_file_name,
            is_platform = true,
            is_file = false,
            callback = OnAssetLoaded,
        };
        // Recorded before the coroutine starts, so is_loading reports true straight away.
        called_bundles_.Add(load_data);

        StartCoroutine(LoadCoroutine(in_callback, load_data));
    }

    private IEnumerator LoadCoroutine(Action in_callback, AssetsDataLoad.AssetsData in_data)
    {
        AssetsDataLoad loader = GameSystem.instance.assets_data_load;

        // The caller's callback runs only once the loader's coroutine has fully finished.
        yield return StartCoroutine(loader.loadAsset(in_data));

        if (in_callback != null)
        {
            in_callback();
        }   
    }
    private void OnAssetLoaded(AssetsDataLoad.AssetsData in_loaded)
    {
        foreach (var loaded_asset in in_loaded.assets_list)
        {
            // The key has no separator. For example, bundle "menu" with asset "top" gives
            // "menutop"; GetAssetData builds the same key.
            string full_asset_name = in_loaded.name + loaded_asset.name;
            
            if (loaded_asset is GameObject)
            {
                if (TryPutInComponentDictionary(full_asset_name, loaded_asset as GameObject))
                    continue;

                InsertToDictionary(typeof(GameObject), full_asset_name, loaded_asset);
            }
            else
            {
                if (TryPutInOtherDictionary(full_asset_name, loaded_asset))
                    continue;

                InsertToDictionary(typeof(UnityEngine.Object), full_asset_name, loaded_asset);
            }
        }
    }

    private bool TryPutInComponentDictionary(string key, GameObject asset)
    {
        foreach (var type in managing_component_types_)
        {
            var comp = asset.GetComponent(type);
            if (comp != null)
            {
                InsertToDictionary(type, key, asset);
                return true;
            }
        }
        return false;
    }
    private bool TryPutInOtherDictionary(string key, UnityEngine.Object asset)
    {
        foreach (var type in managing_other_types_)
        {
            // This is an exact type match, so a Texture2D asset does not match Texture and ends up
            // in the UnityEngine.Object store.
            if (asset.GetType() == type)
            {
                InsertToDictionary(type, key, asset);
                return true;
            }
        }
        return false;
    }

    private void InsertToDictionary(Type in_target_type, string key, UnityEngine.Object asset)
    {
        // The store for this type always exists, because Awake created one for every managed type
        // and only those types reach this method.
        if (loaded_asset_store_[in_target_type].ContainsKey(key))
        {
            Debug.LogWarning("Same name, same type assets in same bundle. " + key);
            // Duplicates get a numeric suffix taken from how many suffixed keys exist so far. For
            // example, with "menuicon" present, the next duplicates become "menuicon_0" and then
            // "menuicon_1".
            int exist_count = loaded_asset_store_[in_target_type].Keys.Count(existKey => existKey.StartsWith(key + '_'));
            string duplicate_renamed_key = key + '_' + exist_count.ToString();
            loaded_asset_store_[in_target_type].Add(duplicate_renamed_key, asset);
            return;
        }
        loaded_asset_store_[in_target_type].Add(key, asset);
    }

    public T GetAssetData<T>(string in_bundle_name, string in_asset_name) where T : UnityEngine.Object
    {
        Type target_type = typeof(T);
        // T must be one of the managed types exactly. For example, Texture2D is not one, so that
        // call logs a warning and returns null.
        if (!loaded_asset_store_.ContainsKey(target_type))
        {
            Debug.LogWarning("Invalid data type.");
            return null;
        }

        string key_strings = in_bundle_name + in_asset_name;
        UnityEngine.Object get_asset;
        if (!loaded_asset_store_[target_type].TryGetValue(key_strings, out get_asset))
        {
            Debug.LogWarning("Asset " + in_asset_name + " of " + in_bundle_name + " was not loaded.");
            return null;
        }


        // Component types are stored as their GameObject, so the component is fetched from it
        // here. Other types are cast directly, and a mismatched cast yields null.
        return (IsComponentType(target_type))
            ? (get_asset as GameObject).GetComponent(target_type) as T
            : get_asset as T;
    }

    /// <summary>
    /// スプライト名をキーにCommonAtlasから探索したアトラスを返します
    /// </summary>
    /// <param name="sprite_name">スプライト名</param>
    public UIAtlas GetAtlasOfSprite(string sprite_name)
    {
        UIAtlas atlas;
        if (common_sprite_atlas_pairs_.TryGetValue(sprite_name, out atlas) == false)
        {
            Debug.LogError("Common atlasses does not have " + sprite_name);
            return null;
        }
        return atlas;
    }

    private bool IsComponentType(Type type)
    {
        // Any MonoBehaviour subclass counts as a component type.
        return typeof(MonoBehaviour).IsAssignableFrom(type);
    }

	void Awake()
	{
        //表裏(managing_component_types_, managing_other_types_)に格納するための処理
        foreach (var type in managing_types_)
		{
			// Must run before any bundle loads, since the insert step indexes these stores
			// directly.
			loaded_asset_store_.Add(type, new Dictionary<string, UnityEngine.Object>());
		    List<Type> target = IsComponentType(type) ? managing_component_types_ : managing_other_types_;
		    target.Add(type);
		}


	    //アトラス内のスプライトの重複チェック
        //スプライト名->アトラスのキー付きDictionaryつくる
        foreach (var atlas in common_atlases_)
	    {
            foreach (var sprite in atlas.spriteList)
	        {
	            // If several common atlases hold the same sprite name, the first atlas in
	            // common_atlases_ wins and later ones are ignored.
	            if (!common_sprite_atlas_pairs_.ContainsKey(sprite.name))
	            {
	                common_sprite_atlas_pairs_.Add(sprite.name, atlas);
	            }
	        }
	    }
	}
}
