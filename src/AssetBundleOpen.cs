/*
 * Takes loaded bundle data, writes every Texture2D in it as a PNG under the local path's
 * data/<bundle name>/ folder, then unloads the bundle. The static deploying_bundle_name_ list and
 * the on_deployed_ callback map are shared by all instances. This lets one component wait for a
 * bundle that another component is writing: IsDeploying checks the list, and
 * RegistCallbackOnDeployed queues a callback under the same path+name key. ClearStatics empties
 * both collections.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// assetbundleデータを展開し、画像、メッシュテクスチャを共有ストレージor暗号化する
/// </summary>
public class AssetBundleOpen : MonoBehaviour {
	public Action end_load_callback_;
	private AssetsDataLoad assets_data_load_ = null;
	private ThreadFileCtrl thread_file_ctrl_ = null;

    /// <summary>
    /// 保存処理完了の登録。
    /// </summary>
    /// <param name="target">ターゲット。</param>
    /// <param name="callback">コールバック。</param>
    public void RegistCallbackOnDeployed(string target, Action callback)
    {
        // Several callbacks may queue under one key. All of them run together when that bundle
        // finishes deploying.
        if (!on_deployed_.ContainsKey(target)) {
            on_deployed_.Add (target, new List<Action>());
        }
        on_deployed_[target].Add(callback);
    }

    /// <summary>
    /// ダウンロードを終了し、解凍中かどうか。
    /// </summary>
    public bool IsDeploying(string bundle_path, string bundle_name)
    {
        return deploying_bundle_name_.Contains(bundle_path + bundle_name);
    }

    /// <summary>
    /// staticの変数をクリアし初期化する
    /// </summary>
    public static void ClearStatics()
    {
        // リストのクリアをしないと参照が残るので注意
        foreach(var pair in on_deployed_)
        {
            // The inner lists are emptied before the map is cleared, so the closures they hold are
            // released.
            pair.Value.Clear();
        }
        on_deployed_.Clear();
        deploying_bundle_name_.Clear();
    }

    private static Dictionary<string, List<Action>> on_deployed_ = new Dictionary<string, List<Action>>();
    private static List<string> deploying_bundle_name_ = new List<string>();

	/// <summary>
	/// アセットデータ管理クラス
	/// </summary>
	public AssetsDataLoad assets_data_load{get{return assets_data_load_;}}

	void Awake() {
		GameSystem game_system = GameSystem.instance;
		if (assets_data_load_ == null) {
			assets_data_load_ = game_system.assets_data_load;
		}
		if (thread_file_ctrl_ == null) {
			thread_file_ctrl_ = game_system.thread_file_ctrl;
		}
	}

	/// <summary>
	/// 読み込みを開始
	/// </summary>
	public void Open2DTexture(AssetsDataLoad.AssetsData[] in_data, Action callback) {
		end_load_callback_ = callback;
		StartCoroutine (LoadCoroutine (in_data));
	}

	private IEnumerator LoadCoroutine (AssetsDataLoad.AssetsData[] in_data) {
		// データ保存
		foreach (AssetsDataLoad.AssetsData data in in_data) {
			// Entries not flagged is_load are only released: nothing is written for them and no
			// deployed callbacks run.
			if (!data.is_load) {
				yield return StartCoroutine (UnLoadAsset (data));
				continue;
			}

            var bundle_fullpath = data.path + data.name;
            // Marked as deploying before the writes start, so IsDeploying reports true while the
            // files are still incomplete.
            deploying_bundle_name_.Add(bundle_fullpath);

			// ファイル書き込み
			List<ThreadFile> thread_file_list = new List<ThreadFile>();
			foreach (UnityEngine.Texture2D tex in data.assets_list) {
				string file_path = UtilityIO.getLocalPath()+"data/" + data.name + "/";
				// tex.name becomes the file name, so textures that share a name are written to the
				// same file.
				ThreadFile thread_file = thread_file_ctrl_.FileWriteBytes(file_path, tex.name, tex.EncodeToPNG ());
				thread_file_list.Add (thread_file);
			}
			// All writes were already started above, so they run together; this loop only waits
			// for each one in turn.
			foreach (ThreadFile thread_file in thread_file_list) {
				// 書き込み待ち
				while(true){
					if (thread_file.is_end) {
						break;
					}
					yield return null;
				}
			}

			data.is_load = true;

			// 解放
			yield return StartCoroutine (UnLoadAsset (data));

            // The key is removed only after the writes and the unload finish. The queued callbacks
            // then run and the key is dropped, so later registrations start a new list.
            deploying_bundle_name_.Remove(bundle_fullpath);

            // 既に展開済みの場合は、「展開終了」を呼ぶ
            if (on_deployed_.ContainsKey(data.path + data.name)) {
                on_deployed_ [data.path + data.name].ForEach (callback=> callback());
                on_deployed_ [data.path + data.name].Clear();
                on_deployed_.Remove(bundle_fullpath);
            }
		}
		// Unused assets are unloaded before the completion callback fires.
		yield return Resources.UnloadUnusedAssets();
		if (end_load_callback_ != null) {
			end_load_callback_ ();
		}
	}

	// アンロードする
	IEnumerator UnLoadAsset(AssetsDataLoad.AssetsData in_data) {
		// 開放
		if (in_data.asset_bundle != null) {
			in_data.asset_bundle.Unload (false);
		}
		in_data.assets_list.Clear ();
		in_data = null;
		yield return null;
	}
}
