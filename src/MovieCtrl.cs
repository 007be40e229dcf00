/*
 * Makes sure an .mp4 movie exists in the local movie folder and plays it through MediaPlayerCtrl.
 * load starts loadCoroutine, which fetches the file through AssetsDataLoad when it is missing
 * locally or when VersionDataCtrl.isLoad reports false; the loaded bytes come back to loadMove,
 * which writes them on a worker thread through MoiveCopy. play starts playCoroutine, which points
 * the player at the local file and runs until the movie stops, ends, fails or the touch button is
 * pressed. Start must run before load or play, since it sets local_path_.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class MovieCtrl : MonoBehaviour {
	bool					is_load_;
	bool					is_end_;
	bool					is_move_;

	string					local_path_ = string.Empty;
	string					file_name_ = string.Empty;

	ThreadFileCtrl			thread_file_ctrl_;

	[SerializeField]
	MediaPlayerCtrl			media_player_ctrl_;
	[SerializeField]
	Opening.TouchButton		touch_button_;

	public string file_name {
		get{
			return file_name_;
		}
	}

	public bool is_load {
		get{
			return is_load_;
		}
	}

	public bool is_end {
		get{
			return is_end_;
		}
	}

	public bool is_move {
		get{
			return is_move_;
		}
	}

	public MediaPlayerCtrl media_player_ctrl {
		get{
			return media_player_ctrl_;
		}
	}

	// Use this for initialization
	void Awake () {
	}

	// Use this for initialization
	void Start () {
		//ThreadFile.ThreadFileCtrlを取得
		if (thread_file_ctrl_ == null) {
			thread_file_ctrl_ = GameSystem.instance.thread_file_ctrl;
		}

		local_path_ = UtilityIO.getMoviePath();
	}
	
	/// <summary>
	/// ムービーのコピー処理
	/// </summary>
	/// <returns>The copy.</returns>
	/// <param name="in_write_path">In_write_path.</param>
	/// <param name="in_file_name">In_file_name.</param>
	/// <param name="in_bytes">In_bytes.</param>
	private IEnumerator MoiveCopy(string in_write_path,string in_file_name,byte[] in_bytes) {
		// is_move_ stays false while the thread writes and turns true one frame after ThreadFile
		// reports is_end, so callers can wait on is_move for the file to be on disk.
		is_move_ = false;

		//スレッドで書き込み
		ThreadFile thread_file = thread_file_ctrl_.FileWriteBytes(in_write_path,in_file_name,in_bytes);
		while (true) {
			if(thread_file.is_end){
				break;
			}
			yield return null;
		}

		yield return null;
		is_move_ = true;
	}
	
	/// <summary>
	/// 移動
	/// </summary>
	/// <param name="data">Data.</param>
	private void loadMove(AssetsDataLoad.AssetsData data) {
		// When the loader returns no bytes nothing is written and is_move_ keeps its previous
		// value.
		if(data.bytes != null) {
			StartCoroutine(MoiveCopy(local_path_,data.name,data.bytes));
		}
	}

	/// <summary>
	/// ロードコルーチン
	/// </summary>
	/// <returns>The coroutine.</returns>
	/// <param name="in_file_name">In_file_name.</param>
	IEnumerator loadCoroutine(string in_file_name) {
		is_load_ = false;

		GameSystem game_system = GameSystem.instance;

		string move_path = "movie/";
		string move_name = in_file_name + ".mp4";

		bool is_assets_load = false;
		if (!System.IO.File.Exists(local_path_ + move_name)) {
			is_assets_load = true;
		}

		VersionDataCtrl version_data_ctrl = game_system.version_data_ctrl;
		if (!version_data_ctrl.isLoad(move_path, move_name)) {
			is_assets_load = true;
		}

		// Either check alone triggers a download: a missing file, or a file that isLoad rejects
		// for this path and name.
		if (is_assets_load) {
			//  ムービー読み込みデータ
			List<AssetsDataLoad.AssetsData>	data_list = new List<AssetsDataLoad.AssetsData>();
			data_list.Add(
				new AssetsDataLoad.AssetsData{
					path			= move_path,
					name			= move_name,
					is_file			= false,
					is_platform		= false,
					is_write		= false,
					callback		= loadMove,
				});

			//ローディング開始
			foreach (var data in data_list) {
				StartCoroutine(game_system.assets_data_load.loadBinary(data));
			}
			yield return null;
			
			// 読み込み終了まで待機
			while (true) {
				bool is_end = true;
				foreach (var data in data_list) {
					if (data.is_end == false) {
						is_end = false;
					}
				}
				if (is_end) {
					break;
				}
				yield return null;
			}
		}

		// is_load_ becomes true once the loader reports is_end, which can be before MoiveCopy has
		// finished writing; is_move tracks the write.
		is_load_ = true;
		yield return null;
	}

	/// <summary>
	/// 再生コルーチン
	/// </summary>
	/// <returns>The coroutine.</returns>
	IEnumerator playCoroutine(string in_file_name) {
		is_end_ = false;
		string file_path = local_path_ + in_file_name + ".mp4";
		// 読み込むムービーファイルのセット
		media_player_ctrl_.m_strFileName = "file://" + file_path;

		// ファイル読み込み待機
		while (true) {
			// Waits for READY; a failing file that reaches ERROR ends the coroutine without
			// playing.
			if(media_player_ctrl_.CurrentState == MediaPlayerCtrl.MEDIAPLAYER_STATE.READY) {
				break;
			}
			if(media_player_ctrl_.CurrentState == MediaPlayerCtrl.MEDIAPLAYER_STATE.ERROR) {
				is_end_ = true;
				yield break;
			}
			yield return null;
		}

		// 再生開始
		media_player_ctrl_.Play();
		// Clearing is_push right after Play keeps a tap made before playback from ending the movie
		// at once.
		touch_button_.is_push = false;
		
		while(true) {
			if(media_player_ctrl_.CurrentState == MediaPlayerCtrl.MEDIAPLAYER_STATE.STOPPED ||
			   media_player_ctrl_.CurrentState == MediaPlayerCtrl.MEDIAPLAYER_STATE.END ||
			   media_player_ctrl_.CurrentState == MediaPlayerCtrl.MEDIAPLAYER_STATE.ERROR) {
				break;
			}
				if(touch_button_.is_push) {
				// 再生停止
				media_player_ctrl_.Stop();
				break;
			}
			yield return null;
		}
		
		// Reached whether the player stopped by itself or a tap stopped it.
		is_end_ = true;
		yield return null;
	}


	/// <summary>
	/// ムービー削除
	/// </summary>
	public void MoiveDelete() {
		// file_name_ holds the name given to load() without ".mp4", so the path built here adds
		// the extension used when writing.
		if (file_name_ != string.Empty){
			string delete_path = local_path_ + file_name_ + ".mp4";
			UtilityIO.Delete.File (delete_path);
		}
		// file_name_ is cleared even when nothing was deleted, so a second call does nothing.
		file_name_ = string.Empty;
	}

	public void load(string in_file_name) {
		file_name_ = in_file_name;
		StartCoroutine(loadCoroutine(in_file_name));
	}
	
	public void play(string in_file_name) {
		StartCoroutine(playCoroutine(in_file_name));
	}
}
