using System.Collections;
using UnityEngine;

/// <summary>
/// 背景コントローラ. Shows a story scene's background: SetBg loads the texture (the main texture of
/// the bundle "AssetBundle/BackGround/Adventure/" + name) into the background texture, placed under
/// rootMain; ClearBg hides it.
/// </summary>
public class BgCtrl : MonoBehaviour
{
	public const string BG_PATH = "AssetBundle/BackGround/Adventure/";

	[SerializeField]
	UITexture bg_texture_ = null;

	GameObject rootMain_;
	GameObject rootSub_;
	string bg_name_ = string.Empty;
	bool is_load_ = true;
	Coroutine load_coroutine_ = null;

	/// <summary>Parent of the background shown.</summary>
	public GameObject rootMain { get { return rootMain_; } set { rootMain_ = value; } }
	/// <summary>Parent of a second background (the sub camera's view).</summary>
	public GameObject rootSub { get { return rootSub_; } set { rootSub_ = value; } }

	/// <summary>Name of the background shown (empty when none).</summary>
	public string bg_name { get { return bg_name_; } }
	/// <summary>False while a background loads.</summary>
	public bool is_load { get { return is_load_; } }
	/// <summary>The texture the background is drawn with.</summary>
	public UITexture bg_texture { get { return bg_texture_; } }

	/// <summary>Loads and shows the background of that name.</summary>
	public void SetBg(string in_name)
	{
		if (load_coroutine_ != null)
		{
			StopCoroutine(load_coroutine_);
		}
		is_load_ = false;
		load_coroutine_ = StartCoroutine(LoadCoroutine(in_name));
	}

	/// <summary>Hides the background.</summary>
	public void ClearBg()
	{
		if (load_coroutine_ != null)
		{
			StopCoroutine(load_coroutine_);
			load_coroutine_ = null;
		}
		bg_name_ = string.Empty;
		is_load_ = true;
		if (bg_texture_ != null)
		{
			bg_texture_.mainTexture = null;
			bg_texture_.gameObject.SetActive(false);
		}
	}

	IEnumerator LoadCoroutine(string in_name)
	{
		AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData {
			path = BG_PATH,
			name = in_name,
			is_platform = true,
		};
		yield return StartCoroutine(GameSystem.instance.assets_data_load.loadAsset(data));

		Texture texture = data.assets as Texture;
		if (texture == null && data.asset_bundle != null)
		{
			texture = data.asset_bundle.LoadAsset<Texture2D>(in_name);
		}
		if (data.asset_bundle != null)
		{
			data.asset_bundle.Unload(false);
		}

		bg_name_ = in_name;
		if (bg_texture_ != null)
		{
			if (rootMain_ != null && bg_texture_.transform.parent != rootMain_.transform)
			{
				bg_texture_.transform.parent = rootMain_.transform;
				bg_texture_.transform.localPosition = Vector3.zero;
				bg_texture_.transform.localScale = Vector3.one;
			}
			bg_texture_.mainTexture = texture;
			bg_texture_.gameObject.SetActive(texture != null);
		}
		if (texture == null)
		{
			Debug.LogWarning("BgCtrl: no background " + in_name);
		}
		is_load_ = true;
		load_coroutine_ = null;
	}
}
