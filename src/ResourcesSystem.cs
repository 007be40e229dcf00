using System.Collections;
using UnityEngine;

/// <summary>
/// リソース管理. Clears the downloaded resources (clearAll): the loads in progress are cancelled,
/// the textures held in memory dropped, the local cache of bundles, texts and deployed textures
/// deleted, and the version list forgotten, so everything is downloaded again. is_end tells when
/// it is done.
/// </summary>
public class ResourcesSystem : MonoBehaviour
{
	bool is_end_ = true;

	/// <summary>False while clearAll runs.</summary>
	public bool is_end { get { return is_end_; } }

	/// <summary>Starts clearing every downloaded resource.</summary>
	public void clearAll()
	{
		is_end_ = false;
		StartCoroutine(ClearCoroutine());
	}

	IEnumerator ClearCoroutine()
	{
		GameSystem game_system = GameSystem.instance;

		// Nothing may finish loading into the folders being deleted.
		game_system.assets_data_load.LoadingDataClear();
		game_system.texture_load_manager.Clear();
		AssetBundleOpen.ClearStatics();
		yield return null;

		// Deployed textures first, then the platform folder, then the rest of the cache.
		UtilityIO.Delete.Directory(UtilityIO.getDeployedAssetsPath(), true);
		yield return null;
		UtilityIO.Delete.Directory(UtilityIO.getLocalPath() + UtilityIO.getLocalPlatform(), true);
		yield return null;
		UtilityIO.Delete.Directory(UtilityIO.getLocalPath(), false);
		yield return null;

		game_system.version_data_ctrl.ClearData();
		yield return Resources.UnloadUnusedAssets();

		is_end_ = true;
	}
}
