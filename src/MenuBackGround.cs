using UnityEngine;

/// <summary>
/// A menu background picture: the texture asset_data_name_ from the menu background bundles,
/// loaded into sprite_ on Start or Load.
/// </summary>
public class MenuBackGround : MonoBehaviour
{
	public const string kAssetPath = "AssetBundle/BackGround/Menu/";

	[HideInInspector]
	public AssetBundleSprite sprite_;

	public string asset_data_name_ = string.Empty;

	public void Start()
	{
		Load();
	}

	/// <summary>
	/// Loads asset_data_name_ (nothing when it is empty).
	/// </summary>
	public void Load()
	{
		if (string.IsNullOrEmpty(asset_data_name_)) return;
		if (sprite_ == null) sprite_ = GetComponentInChildren<AssetBundleSprite>();
		if (sprite_ == null) return;
		sprite_.LoadTexture(kAssetPath, asset_data_name_, asset_data_name_, true);
	}
}
