/*
 * Loads a thumbnail texture from streaming assets through a coroutine and assigns it to a UI
 * texture. An optional indicator is shown while loading and hidden once the texture arrives.
 * SetEnabled toggles only the texture component.
 */
using UnityEngine;

// サムネイルテクスチャ表示
public class AssetBundleThumbnail : MonoBehaviour
{
		// アセットバンドルオープン情報
		LoadStreamingAssets load_asset;

		[SerializeField]
		UITexture texture_;
		[SerializeField]
		GameObject indicator_;
		public string file_name_ = string.Empty;
		public string file_path_ = string.Empty;


		public void LoadTexture ()
		{
				if (indicator_ != null) {
						indicator_.SetActive (true);
				}

				// A new loader is created on each call; the coroutine calls SetTexture when the
				// texture has been read.
				load_asset = new LoadStreamingAssets ();
				StartCoroutine (load_asset.ReadTextureOnStreamingAssets (file_path_, file_name_, SetTexture));
		}

		void SetTexture (Texture2D texture)
		{
				// The texture is assigned before the indicator is hidden, and the indicator is
				// optional.
				texture_.mainTexture = texture;
				if (indicator_ != null) {
						indicator_.SetActive (false);
				}
		}

		/// <summary>
		/// サムネイル表示のON・OFF.
		/// </summary>
		public void SetEnabled (bool in_enabled)
		{
				texture_.enabled = in_enabled;
		}
}
