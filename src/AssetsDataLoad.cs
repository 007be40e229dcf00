using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// アセットデータ読み込み. Fetches the game's assets (asset bundles, texts, binaries) into the local
/// cache and opens them. Every request is an AssetsData the caller keeps and polls: is_end turns
/// true when the request is over, whether it succeeded (is_load, is_assets) or not. The callback
/// runs before is_end: for a bundle whatever the outcome, for a text or binary only on success.
///
/// The source of every asset is the game's data folder, reached through the engine. A bundle
/// "path + name" is a folder there: its download leaves in the local cache (getLocalPath) a small
/// file naming that folder, which AssetBundle.LoadFromFile opens. A loose text or binary file comes
/// through Resources.Load&lt;TextAsset&gt; and is kept in the local cache. Later loads take the local
/// copy while the version list does not mark it stale.
/// </summary>
public class AssetsDataLoad : MonoBehaviour
{
	/// <summary>
	/// Base of the objects a caller attaches to a request (AssetsData.argument) to find them again
	/// in its callback.
	/// </summary>
	public class AssetsArgument
	{
	}

	/// <summary>Result of a finished text or binary load, for callbacks that take it.</summary>
	public class AssetsParam
	{
		public string path = string.Empty;
		public string name = string.Empty;
		public string text = string.Empty;
		public byte[] bytes = null;
	}

	/// <summary>One load request and, once done, its result.</summary>
	public class AssetsData
	{
		/// <summary>Folder of the asset, ending with "/", e.g. "AssetBundle/Icon/".</summary>
		public string path = string.Empty;
		/// <summary>Bundle or file name, e.g. "charactericon" or "Dictionary.json".</summary>
		public string name = string.Empty;
		/// <summary>True for platform-specific assets (bundles); they are cached under the platform folder.</summary>
		public bool is_platform = false;
		/// <summary>Take the local copy when it exists and is current, instead of fetching again.</summary>
		public bool is_file = true;
		/// <summary>Keep a fetched text or binary in the local cache.</summary>
		public bool is_write = true;
		/// <summary>Runs when the load ends (a text or binary: only when loaded).</summary>
		public Action<AssetsData> callback = null;
		/// <summary>Whatever the caller wants back in its callback.</summary>
		public AssetsArgument argument = null;
		/// <summary>The load to run for this entry, for callers that keep a list of loads.</summary>
		public Func<AssetsData, IEnumerator> loadcall = null;

		/// <summary>The request is over (success or not).</summary>
		public bool is_end = false;
		/// <summary>The asset was fetched (or found in the local cache).</summary>
		public bool is_load = false;
		/// <summary>The bundle was opened and assets_list filled.</summary>
		public bool is_assets = false;

		/// <summary>Loaded text (loadText).</summary>
		public string text = string.Empty;
		/// <summary>Loaded bytes (loadBinary).</summary>
		public byte[] bytes = null;
		/// <summary>Every asset of the opened bundle.</summary>
		public List<UnityEngine.Object> assets_list = new List<UnityEngine.Object>();
		/// <summary>The bundle's main asset: the one named like the bundle, else the first (a blank one when the bundle is empty).</summary>
		public UnityEngine.Object assets = null;
		/// <summary>The opened bundle; the caller unloads it when done with it.</summary>
		public AssetBundle asset_bundle = null;

		/// <summary>Folder-and-name key of the asset.</summary>
		public string key { get { return path + name; } }
	}

	/// <summary>Requests running; LoadingDataClear forgets them all, which cancels them.</summary>
	readonly HashSet<AssetsData> running_ = new HashSet<AssetsData>();

	//--------------------------------------------------------------------------
	// Paths
	//--------------------------------------------------------------------------

	/// <summary>
	/// Root of the server's resources: the resource url the game version answer gave, with the
	/// platform folder for platform assets.
	/// </summary>
	public string getResourcePath(bool is_platform = false)
	{
		string path = string.Empty;
		GameSystem game_system = GameSystem.instance;
		if (game_system != null && game_system.data_system != null && game_system.data_system.resource_url != null)
		{
			path = game_system.data_system.resource_url;
		}
		if (path.Length > 0 && !path.EndsWith("/"))
		{
			path += "/";
		}
		if (is_platform)
		{
			path += UtilityIO.getServerPlatform();
		}
		return path;
	}

	/// <summary>Local cache folder of the data: the cache root, the platform folder for platform data, then data.path.</summary>
	public string getLocalPath(AssetsData in_data)
	{
		string path = UtilityIO.getLocalPath();
		if (in_data.is_platform)
		{
			path += UtilityIO.getLocalPlatform();
		}
		return path + in_data.path;
	}

	/// <summary>
	/// True when the local cache holds the data and the version list does not mark it for a new
	/// download.
	/// </summary>
	public bool IsLoadExists(AssetsData in_data)
	{
		if (!UtilityIO.File.IsExists(getLocalPath(in_data) + in_data.name))
		{
			return false;
		}
		VersionParam param = FindVersion(in_data);
		return param == null || param.is_load;
	}

	//--------------------------------------------------------------------------
	// Loads
	//--------------------------------------------------------------------------

	/// <summary>
	/// Downloads the bundle into the local cache (is_load on success), then sets is_end. Run it as a
	/// coroutine.
	/// </summary>
	public IEnumerator downloadAsset(AssetsData in_data)
	{
		Begin(in_data);
		yield return StartCoroutine(DownloadCoroutine(in_data));
		End(in_data);
	}

	/// <summary>
	/// Opens the downloaded bundle: fills assets_list, assets and asset_bundle and sets is_assets.
	/// It leaves is_end alone (downloadAsset has set it).
	/// </summary>
	public IEnumerator AssetBundleLoadFromFile(AssetsData in_data)
	{
		yield return null;
		OpenBundle(in_data);
	}

	/// <summary>
	/// Loads a bundle: downloads it unless the local copy is current, opens it, runs the callback
	/// (also on failure, with is_load false) and sets is_end.
	/// </summary>
	public IEnumerator loadAsset(AssetsData in_data)
	{
		Begin(in_data);
		if (in_data.is_file && IsLoadExists(in_data))
		{
			in_data.is_load = true;
		}
		else
		{
			yield return StartCoroutine(DownloadCoroutine(in_data));
		}

		if (in_data.is_load && !IsCancelled(in_data))
		{
			yield return null;
			if (!IsCancelled(in_data) && !OpenBundle(in_data))
			{
				in_data.is_load = false;
			}
		}
		// The callback hears of a failed bundle too (is_load false), so it can release what it
		// holds; a cancelled load calls nobody.
		if (!IsCancelled(in_data))
		{
			Callback(in_data);
		}
		End(in_data);
	}

	/// <summary>Loads a text file into data.text, runs the callback and sets is_end.</summary>
	public IEnumerator loadText(AssetsData in_data)
	{
		Begin(in_data);
		string local_path = getLocalPath(in_data);
		if (in_data.is_file && IsLoadExists(in_data))
		{
			in_data.text = UtilityIO.File.Read.Text(local_path, in_data.name);
			in_data.is_load = true;
		}
		else
		{
			// One frame stands for the transfer.
			yield return null;
			TextAsset source = FetchFile(in_data);
			if (source != null && !IsCancelled(in_data))
			{
				in_data.text = source.text;
				in_data.is_load = true;
				if (in_data.is_write)
				{
					UtilityIO.File.Write.Text(local_path, in_data.name, in_data.text);
					MarkLoaded(in_data);
				}
			}
		}

		if (in_data.is_load && !IsCancelled(in_data))
		{
			Callback(in_data);
		}
		End(in_data);
	}

	/// <summary>Loads a binary file into data.bytes, runs the callback and sets is_end.</summary>
	public IEnumerator loadBinary(AssetsData in_data)
	{
		Begin(in_data);
		string local_path = getLocalPath(in_data);
		if (in_data.is_file && IsLoadExists(in_data))
		{
			in_data.bytes = UtilityIO.File.Read.Binary(local_path, in_data.name);
			in_data.is_load = in_data.bytes != null;
		}
		else
		{
			yield return null;
			TextAsset source = FetchFile(in_data);
			if (source != null && !IsCancelled(in_data))
			{
				in_data.bytes = source.bytes;
				in_data.is_load = in_data.bytes != null;
				if (in_data.is_load && in_data.is_write)
				{
					EnsureFolder(local_path + in_data.name);
					UtilityIO.File.Write.Binary(local_path, in_data.name, in_data.bytes);
					MarkLoaded(in_data);
				}
			}
		}

		if (in_data.is_load && !IsCancelled(in_data))
		{
			Callback(in_data);
		}
		End(in_data);
	}

	/// <summary>
	/// Cancels every request still running (on a scene change): each ends at its next step, with
	/// is_end set and no callback.
	/// </summary>
	public void LoadingDataClear()
	{
		running_.Clear();
	}

	//--------------------------------------------------------------------------
	// Inner steps
	//--------------------------------------------------------------------------

	void Begin(AssetsData in_data)
	{
		in_data.is_end = false;
		in_data.is_load = false;
		in_data.is_assets = false;
		running_.Add(in_data);
	}

	void End(AssetsData in_data)
	{
		running_.Remove(in_data);
		in_data.is_end = true;
	}

	bool IsCancelled(AssetsData in_data)
	{
		return !running_.Contains(in_data);
	}

	void Callback(AssetsData in_data)
	{
		if (in_data.callback == null)
		{
			return;
		}
		try
		{
			in_data.callback(in_data);
		}
		catch (Exception e)
		{
			// A failing callback must not leave the request unfinished: its waiters poll is_end.
			Debug.LogError("AssetsDataLoad callback " + in_data.key + ": " + e);
		}
	}

	/// <summary>
	/// Fetches the bundle: its local copy is a small file naming the bundle's folder of the data
	/// folder (path + name), which AssetBundle.LoadFromFile opens; a bundle the data folder lacks
	/// opens empty and gives blank assets.
	/// </summary>
	IEnumerator DownloadCoroutine(AssetsData in_data)
	{
		// One frame stands for the transfer.
		yield return null;
		if (IsCancelled(in_data))
		{
			yield break;
		}
		string local_path = getLocalPath(in_data);
		try
		{
			EnsureFolder(local_path + in_data.name);
			System.IO.File.WriteAllText(local_path + in_data.name, in_data.key);
		}
		catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException)
		{
			// An empty name is the folder itself: no bundle to keep (the load ends unloaded).
			Debug.LogWarning("AssetsDataLoad: cannot write " + local_path + in_data.name + ": " + e.Message);
			yield break;
		}
		MarkLoaded(in_data);
		in_data.is_load = true;
	}

	/// <summary>Opens the bundle from its local copy and fills the data's asset fields; false when it cannot be opened.</summary>
	bool OpenBundle(AssetsData in_data)
	{
		AssetBundle bundle = AssetBundle.LoadFromFile(getLocalPath(in_data) + in_data.name);
		if (bundle == null)
		{
			Debug.LogWarning("AssetsDataLoad: cannot open " + in_data.key);
			return false;
		}
		in_data.asset_bundle = bundle;
		in_data.assets_list.Clear();
		UnityEngine.Object[] assets = bundle.LoadAllAssets();
		if (assets != null)
		{
			in_data.assets_list.AddRange(assets);
		}
		in_data.assets = null;
		foreach (UnityEngine.Object asset in in_data.assets_list)
		{
			if (asset != null && asset.name == in_data.name)
			{
				in_data.assets = asset;
				break;
			}
		}
		if (in_data.assets == null && in_data.assets_list.Count > 0)
		{
			in_data.assets = in_data.assets_list[0];
		}
		if (in_data.assets == null)
		{
			// An empty bundle still answers for its main asset, with a blank one.
			in_data.assets = bundle.LoadAsset(in_data.name);
		}
		in_data.is_assets = true;
		return true;
	}

	/// <summary>Creates the folder a file goes in (a name may hold sub-folders).</summary>
	static void EnsureFolder(string in_file_path)
	{
		string folder = System.IO.Path.GetDirectoryName(in_file_path);
		if (!string.IsNullOrEmpty(folder))
		{
			System.IO.Directory.CreateDirectory(folder);
		}
	}

	/// <summary>A loose file of the source, or null when there is none.</summary>
	TextAsset FetchFile(AssetsData in_data)
	{
		TextAsset source = Resources.Load<TextAsset>(in_data.key);
		if (source == null)
		{
			Debug.LogWarning("AssetsDataLoad: no file " + in_data.key);
		}
		return source;
	}

	/// <summary>The version list entry of the data, or null.</summary>
	VersionParam FindVersion(AssetsData in_data)
	{
		GameSystem game_system = GameSystem.instance;
		if (game_system == null || game_system.version_data_ctrl == null)
		{
			return null;
		}
		foreach (VersionParam param in game_system.version_data_ctrl.version_data.list)
		{
			// The same match VersionDataCtrl.isLoad uses.
			if (param.name.Contains(in_data.name) && param.path.Contains(in_data.path))
			{
				return param;
			}
		}
		return null;
	}

	/// <summary>Marks the version list entry of the data as current.</summary>
	void MarkLoaded(AssetsData in_data)
	{
		GameSystem game_system = GameSystem.instance;
		if (game_system != null && game_system.version_data_ctrl != null)
		{
			game_system.version_data_ctrl.setLoad(in_data.path, in_data.name, true);
		}
	}
}
