using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serves TextureRequests: a texture kept in memory (ImageCaching) comes at once; one deployed
/// earlier (a PNG under the request's folder_path) is read from there; otherwise its bundle is
/// loaded once for every request waiting on it (RequestBundlesLoad), its textures deployed when the
/// request asks for it, and the texture handed over. Clear drops the waiting requests and the
/// memory cache (scene change).
/// </summary>
public class TextureLoadManager : MonoBehaviour
{
	/// <summary>Requests waiting for their texture.</summary>
	readonly List<TextureRequest> waiting_list_ = new List<TextureRequest>();
	/// <summary>Bundles being loaded, by bundle key, with the requests waiting on each.</summary>
	readonly Dictionary<string, List<TextureRequest>> bundle_waiting_dic_ = new Dictionary<string, List<TextureRequest>>();

	/// <summary>Number of requests waiting.</summary>
	public int waiting_count { get { return waiting_list_.Count; } }

	/// <summary>Starts serving the request; its on_loaded gets the texture.</summary>
	public void Request(TextureRequest in_request)
	{
		if (!waiting_list_.Contains(in_request))
		{
			waiting_list_.Add(in_request);
		}
		StartCoroutine(RequestCoroutine(in_request));
	}

	/// <summary>The request's texture will not be handed over.</summary>
	public void Cancel(TextureRequest in_request)
	{
		waiting_list_.Remove(in_request);
	}

	/// <summary>Drops every waiting request and the textures kept in memory.</summary>
	public void Clear()
	{
		StopAllCoroutines();
		waiting_list_.Clear();
		bundle_waiting_dic_.Clear();
		ImageCaching.Clear();
	}

	IEnumerator RequestCoroutine(TextureRequest in_request)
	{
		// Kept in memory.
		Texture2D cached = ImageCaching.Get(in_request.texture_key);
		if (cached != null)
		{
			yield return null;
			Deliver(in_request, cached);
			yield break;
		}

		// Deployed earlier and still current.
		if (in_request.need_deploy && IsDeployed(in_request))
		{
			ThreadFile thread_file = GameSystem.instance.thread_file_ctrl.FileReadBytes(in_request.folder_path, in_request.file_name);
			while (!thread_file.is_end)
			{
				yield return null;
			}
			if (thread_file.bytes != null && thread_file.bytes.Length > 0)
			{
				Texture2D texture = new Texture2D(2, 2, TextureFormat.RGBA32, false);
				texture.LoadImage(thread_file.bytes);
				texture.name = in_request.file_name;
				Deliver(in_request, texture);
				yield break;
			}
		}

		RequestBundlesLoad(in_request);
	}

	/// <summary>
	/// Queues the request on its bundle's load, starting the load unless one for the same bundle
	/// runs already.
	/// </summary>
	void RequestBundlesLoad(TextureRequest in_request)
	{
		string bundle_key = in_request.texture_key_without_file_name;
		List<TextureRequest> waiting;
		if (bundle_waiting_dic_.TryGetValue(bundle_key, out waiting))
		{
			waiting.Add(in_request);
			return;
		}
		waiting = new List<TextureRequest> { in_request };
		bundle_waiting_dic_.Add(bundle_key, waiting);
		StartCoroutine(BundleLoadCoroutine(bundle_key, in_request.CreateBundleRequest()));
	}

	IEnumerator BundleLoadCoroutine(string in_bundle_key, AssetsDataLoad.AssetsData in_data)
	{
		yield return StartCoroutine(GameSystem.instance.assets_data_load.loadAsset(in_data));

		List<TextureRequest> waiting;
		if (!bundle_waiting_dic_.TryGetValue(in_bundle_key, out waiting))
		{
			ReleaseBundle(in_data);
			yield break;
		}
		bundle_waiting_dic_.Remove(in_bundle_key);

		if (!in_data.is_assets)
		{
			ReleaseBundle(in_data);
			foreach (TextureRequest request in waiting)
			{
				Debug.LogWarning("TextureLoadManager: no bundle for " + request.texture_key);
				waiting_list_.Remove(request);
			}
			yield break;
		}

		List<Texture2D> textures = new List<Texture2D>();
		foreach (Object asset in in_data.assets_list)
		{
			Texture2D texture = asset as Texture2D;
			if (texture != null)
			{
				textures.Add(texture);
			}
		}

		// The bundle's textures are written out once for every request that wants them on disk.
		bool need_deploy = waiting.Exists(r => r.need_deploy);
		if (need_deploy && textures.Count > 0)
		{
			bool deployed = false;
			new TextureDeployer().Deploy(textures, waiting[0].folder_path, list => deployed = true, null);
			while (!deployed)
			{
				yield return null;
			}
		}

		foreach (TextureRequest request in waiting)
		{
			Texture2D texture = textures.Find(t => t.name == request.file_name);
			if (texture == null && in_data.asset_bundle != null)
			{
				texture = in_data.asset_bundle.LoadAsset<Texture2D>(request.file_name);
			}
			if (texture == null)
			{
				Debug.LogWarning("TextureLoadManager: no texture " + request.texture_key);
				waiting_list_.Remove(request);
				continue;
			}
			Deliver(request, texture);
		}
		ReleaseBundle(in_data);
	}

	/// <summary>True when the request's PNG is deployed and its bundle's local copy is current.</summary>
	bool IsDeployed(TextureRequest in_request)
	{
		if (!UtilityIO.File.IsExists(in_request.folder_path + in_request.file_name))
		{
			return false;
		}
		return GameSystem.instance.assets_data_load.IsLoadExists(in_request.CreateBundleRequest());
	}

	void Deliver(TextureRequest in_request, Texture2D in_texture)
	{
		if (!waiting_list_.Remove(in_request))
		{
			// Cancelled meanwhile.
			return;
		}
		if (in_request.allow_hold_on_memory)
		{
			ImageCaching.Set(in_request.texture_key, in_texture);
		}
		if (in_request.on_loaded != null)
		{
			in_request.on_loaded(in_request, in_texture);
		}
	}

	static void ReleaseBundle(AssetsDataLoad.AssetsData in_data)
	{
		if (in_data.asset_bundle != null)
		{
			// Textures already taken from it stay usable.
			in_data.asset_bundle.Unload(false);
			in_data.asset_bundle = null;
		}
	}
}
