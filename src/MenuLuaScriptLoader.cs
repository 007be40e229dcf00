/*
 * Loads two asset bundles through the shared AssetsDataLoad: the fixed "menubase" bundle and the
 * one named by asset_data_name_. For every TextAsset in them it stores the text in lua_list_ under
 * the key "bundle/asset" and writes the text under the deployed assets path if no file is there
 * yet. Both loads start together as separate coroutines. A polling loop waits until each request's
 * is_end is true and then invokes the callback handed to LoadLuaAssetBundle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuLuaData{

    public string text;
    public string name;
}

public class MenuLuaScriptLoader : MonoBehaviour {

    public const float kFadeSpeed = 2.0f;

    protected System.Action callback_;
    protected AssetsDataLoad assets_data_load_;
	protected GameSystem game_system_;

    [SerializeField]
    public List<MenuLuaData> lua_list_ = new List<MenuLuaData>();
    [SerializeField]
    protected string asset_data_path_ = string.Empty;
    [SerializeField]
    protected string asset_data_name_ = string.Empty;

	/// <summary>
	/// Needs GameSystem.instance to be set already, because the loader is taken from it before any
	/// coroutine starts.
	/// </summary>
	public void LoadLuaAssetBundle(System.Action callback = null){
		callback_ = callback;
		game_system_ = GameSystem.instance;
		assets_data_load_ = game_system_.assets_data_load;
		StartCoroutine (LoadAssetBundle ());
	}
	private IEnumerator LoadAssetBundle(){
		AssetsDataLoad.AssetsData[] data_list =  new AssetsDataLoad.AssetsData[]{
			new AssetsDataLoad.AssetsData() {
				path = asset_data_path_ ,
				name = "menubase",
				is_platform = true,
				callback = LoadAssetCallBack,
				is_end= false,
			},
			new AssetsDataLoad.AssetsData() {
				path = asset_data_path_ ,
				name = asset_data_name_,
				is_platform = true,
				callback = LoadAssetCallBack,
				is_end= false,
			}
		};
		// The two loads run at once. Completion is not signalled back here, which is why the loop
		// below checks each request's is_end flag once per frame.
		foreach (AssetsDataLoad.AssetsData data in data_list) {
			StartCoroutine (assets_data_load_.loadAsset (data));
		}

		yield return null;
		//待つ
		while (true) {
			// The flag is reset on every pass, so the loop exits only on a frame where both
			// requests report true.
			bool is_end = true;
			foreach (AssetsDataLoad.AssetsData data in data_list) {
				if (data.is_end == false) {
					is_end = false;
				}
			}
			if (is_end)
				break;

			yield return null;
		}
		if (callback_ != null) {
			callback_ ();
		}
	}
	protected void LoadAssetCallBack(AssetsDataLoad.AssetsData in_data){

		foreach (TextAsset text in in_data.assets_list) {
			MenuLuaData lua_data = new MenuLuaData ();
			lua_data.text = string.Copy(text.text );
            // The key keeps the bundle name, so the same asset name from the two bundles stays
            // distinct. For example, bundle "menubase" and asset "init" give "menubase/init".
            lua_data.name = string.Copy(in_data.name+"/"+ text.name);
            lua_list_.Add (lua_data);
		}
        #region DEPLOYED ASSETS
        string writePath = UtilityIO.getDeployedAssetsPath() + in_data.name + "/";
        foreach (TextAsset text in in_data.assets_list)
        {
            // A file that already exists is left untouched, so a deployed copy is never
            // overwritten by the bundled text.
            if(!UtilityIO.File.IsExists(writePath + text.name))
                UtilityIO.File.Write.Text(writePath, text.name, text.text);
        }
        #endregion
    }
    public void OnDestory()
    {
        lua_list_.Clear();
    }
}
