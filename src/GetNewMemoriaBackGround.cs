using UnityEngine;

/// <summary>
/// The background behind a newly got memoria: SetTextureName shows background number index
/// (texture_names_[index] from the menu background bundles).
/// </summary>
public class GetNewMemoriaBackGround : MonoBehaviour
{
	[SerializeField, HideInInspector]
	private AssetBundleSprite sprite_;

	//番号順の背景テクスチャ名
	[SerializeField]
	private string[] texture_names_ = new string[0];

	private int index_ = -1;

	public int index { get { return index_; } }

	public void SetTextureName(int index)
	{
		index_ = index;
		if (texture_names_ == null || index < 0 || index >= texture_names_.Length) return;
		string name = texture_names_[index];
		if (string.IsNullOrEmpty(name)) return;
		if (sprite_ == null) sprite_ = GetComponentInChildren<AssetBundleSprite>();
		if (sprite_ != null) sprite_.LoadTexture(MenuBackGround.kAssetPath, name, name, true);
	}
}
