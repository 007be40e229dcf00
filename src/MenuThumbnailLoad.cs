/*
 * On spawn, disables button input, loads the "thumbnail" asset bundle and opens its 2D textures,
 * then moves to "MainState". Each step starts from the previous step's completion callback, so the
 * order is always load, then open, then state change.
 */
using UnityEngine;

// ロード状態
public class MenuThumbnailLoad : MenuPrefabBase
{

		// ゲームシステム
		protected GameSystem game_system_;

		[SerializeField]
		AssetBundleLoad asset_load_;
		[SerializeField]
		AssetBundleOpen asset_open_;

		//------------------------------------------------------------
		// MonoBehaiviour.
		//------------------------------------------------------------

		// Spawned
		void OnSpawned ()
		{
				// ゲームシステム取得.
				game_system_ = GameSystem.instance;

				// Button input is turned off before the load starts.
				game_system_.button_system.state = ButtonState.Off;

				// The path and name are assigned before LoadAsset is called.
				asset_load_.asset_data_path = "AssetBundle/Thumbnail/";
				asset_load_.asset_data_name = "thumbnail";
				asset_load_.LoadAsset (LoadEndCallBack);
		}

		//------------------------------------------------------------
		// Private.
		//------------------------------------------------------------
		// ロード完了時のコールバック 
		void LoadEndCallBack ()
		{
				// The opened data is the asset_data produced by the load that just completed.
				asset_open_.Open2DTexture (asset_load_.asset_data, EndOpenCallBack);
		}

		// ゲームシーン遷移.
		void EndOpenCallBack ()
		{
				NextState ("MainState");
		}
}
