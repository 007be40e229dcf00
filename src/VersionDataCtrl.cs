/*
 * Keeps a VersionData list of per-file entries (path, name, ver, is_load) and persists it as JSON
 * under a save folder fixed in Start. load fetches a comma-separated text asset and merges its
 * records into the list; SaveData and LoadData convert to or from JSON through ThreadJsonCtrl and
 * write or read the file through ThreadFileCtrl, and ClearData deletes the file and empties the
 * list. The coroutines share one is_end flag, cleared at their start and set at their end, so
 * callers poll it and should not run them at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using tm;
using tm.Extensions; 

//==================================================
//	・バージョンデータ制御クラス.
//==================================================

public class VersionDataCtrl : MonoBehaviour {


	//==================================================
	//	・メンバ変数
	//==================================================

	//	・終了フラグ.
	private bool is_end_ = false; 

	//	・保存先へのパス.
	private string path_ = string.Empty; 

	//	・バージョンデータ.
	private VersionData version_data_ = new VersionData(); 

	//	・セーブシステム.
	[SerializeField]
	private SaveDataSystem save_data_system_; 

	//	・スレッドファイル制御.
	[SerializeField]
	private ThreadFileCtrl thread_file_ctrl_ = null; 

	//	・スレッドJSON制御.
	[SerializeField]
	private ThreadJsonCtrl thread_json_ctrl_ = null; 

	//	・ゲッタ.
	public bool is_end { get { return is_end_; } }
	public string path { get { return path_; } }
	public VersionData version_data { get { return version_data_; } }
	public SaveDataSystem save_data_system { get { return save_data_system_; } }
	public ThreadFileCtrl thread_file_ctrl { get { return thread_file_ctrl_; } }
	private ThreadJsonCtrl thread_json_ctrl { get { return thread_json_ctrl_; } }


	//==================================================
	//	・初期化関数
	//==================================================

	void Awake () { }

	
	//	・初期化関数2.
	void Start () { 
		
		// Set in Start, so file calls made earlier use an empty folder path.
		path_ = UtilityIO.getSavePath() + "save/"; 
		
	}


	//==================================================
	//	・外部用メンバ関数
	//==================================================

	//	・データ消去.
	public void ClearData() { 
		Debug.Log ( ( GetType().ToString() + ".ClearData()" ).Red() );

		string file_path = path_; 
		// The name is computed before Clear below, with the same expression SaveData and LoadData
		// use.
		string file_name = "Seven_Data_" + version_data_.ToString(); 
		thread_file_ctrl_.FileDelete( file_path , file_name ); 

		version_data_.Clear(); 

	}


	//	・データ保存.
	public void SaveData(){ 

		string file_path = path_; 
		string file_name = "Seven_Data_" + version_data_.ToString(); 

		is_end_ = false; 
		StartCoroutine( FileWriteWait( file_path , file_name ) ); 

	}


	//	・データ読込み.
	public bool LoadData () { 

		// Returns true right after starting the read; the is_end property, not this value, tells
		// when the data is in.
		bool is_end = true; 

		string file_path = path_; 
		string file_name = "Seven_Data_" + version_data_.ToString(); 

		is_end_ = false; 
		StartCoroutine( FileReadWait( file_path , file_name ) ); 

		return is_end; 

	}


	//	・指定したファイルの読み込み.
	public void load ( string in_name ) { 
		StartCoroutine( loadCoroutine( in_name ) ); 
	}


	//	・ファイル読み込みチェック.
	public bool isLoad ( string in_path , string in_name ) { 

		bool is_load = false; 
		foreach ( VersionParam param in version_data_.list ) { 
			// Contains is a substring test: in_name a matches an entry named ab. The first match
			// wins, and with none the result is false.
			if ( param.name.Contains( in_name ) && param.path.Contains( in_path ) ) { 
				is_load = param.is_load; 
				break; 
			}
		}

		return is_load; 

	}


	//	・ファイル読み込みフラグをＯｎ.
	public void setLoad ( string in_path , string in_name , bool in_is_load ) {

		foreach ( VersionParam param in version_data_.list ) { 
			// Same first-substring-match rule as isLoad; with no match nothing is changed or
			// added.
			if ( param.name.Contains( in_name ) && param.path.Contains( in_path ) ) { 
				param.is_load = in_is_load; 
				break; 
			}
		}

	}


	//	・リストファイル名取得.
	public string getListFileName () { 
		string down_load_file = string.Empty; 
		down_load_file += "android";  
		down_load_file += "_c"; 
		down_load_file += ".csv"; 
		return down_load_file; 
	}


	//==================================================
	//	・内部用メンバ関数
	//==================================================
	
	//	・ファイル保存.
	private IEnumerator FileWriteWait ( string in_file_path , string in_file_name ) {

		ThreadJson<VersionData> thread_json = null; 
		// Converts the current version_data_ to JSON and polls the helper's is_end every frame
		// before reading its text.
		thread_json = thread_json_ctrl.ToJsonParse<VersionData>( version_data_ ); 
		while (true) { 
			if ( thread_json.is_end ) { 
				break; 
			}
			yield return null; 
		}

		string data_text = thread_json.text; 
			
		ThreadFile thread_file = null; 
		// The write begins only once the JSON text exists, and is_end is set only after the file
		// helper reports done.
		thread_file = thread_file_ctrl_.FileWriteText( in_file_path , in_file_name , data_text );
		while (true) { 
			if ( thread_file.is_end ) { 
				break; 
			}
			yield return null; 
		}

		is_end_ = true; 

		yield return null; 

	}


	//	・ファイル読込み待ち.
	private IEnumerator FileReadWait ( string in_file_path , string in_file_name ) { 

		ThreadFile thread_file = thread_file_ctrl_.FileReadText( in_file_path , in_file_name ); 
		while (true) { 
			if ( thread_file.is_end ) { 
				break; 
			}
			yield return null; 
		}

		// An empty read result skips parsing and keeps the current version_data_.
		if ( thread_file.text != string.Empty ) { 
			ThreadJson<VersionData> thread_json = null; 
			thread_json = thread_json_ctrl.JsonParse<VersionData>( thread_file.text ); 
			while (true) { 
				if ( thread_json.is_end ) { 
					break; 
				}
				yield return null; 
			}
			// The parsed object replaces the whole list, dropping entries merged before this load.
			version_data_ = thread_json.data; 
		}

		is_end_ = true; 

		yield return null; 

	}


	//	・バージョンデータの作成.
	private void CreateVersionData ( AssetsDataLoad.AssetsData in_data ) { 

		// The list's name is overwritten with the asset's name on every merge.
		version_data_.name = in_data.name; 
		// Fields are split on commas and read three at a time as path, name, ver. For the text
		// x/res,f.png,3 plus a trailing comma, Split gives four parts, and the bound Length - 1
		// stops the loop at index 3 after one entry.
		string[] lines = in_data.text.Split(','); 
		for ( int i = 0 ; i < lines.Length - 1 ; ) { 

			bool is_add = true; 

			VersionParam addParam = new VersionParam(); 
			addParam.path   = lines[i++].Replace( "\r\n" , string.Empty ) + "/"; 
			addParam.name   = lines[i++].Replace( "\r\n" , string.Empty ); 
			addParam.ver    = lines[i++].Replace( "\r\n" , string.Empty ); 
			addParam.is_load = false; 
			// Removes everything before the first slash, keeping it, so x/res/ becomes /res/; the
			// slash appended above means IndexOf always finds one.
			addParam.path = addParam.path.Remove( 0 , addParam.path.IndexOf( "/" ) ); 
			foreach ( VersionParam versionParam in version_data_.list ) { 
				// An entry with the same name and path is never added twice. A different version
				// marks the existing entry as not loaded and stores the new ver.
				if ( versionParam.name == addParam.name && versionParam.path == addParam.path ) { 
					is_add = false; 
					if ( versionParam.ver != addParam.ver ) { 
						versionParam.is_load = false; 
						versionParam.ver = addParam.ver; 
					}
				}
			}

			if ( is_add ) { 
				// New entries start with is_load false, so isLoad reports them unloaded until
				// setLoad marks them.
				version_data_.list.Add( addParam ); 
			}

		}
	}

	
	//	・ロードコルーチン.
	private IEnumerator loadCoroutine( string in_name ) { 

		is_end_ = false;

		var data_list = new List<AssetsDataLoad.AssetsData>() { 
			new AssetsDataLoad.AssetsData() { 
				path     = string.Empty , 
				name     = in_name , 
				is_platform = false , 
				callback = CreateVersionData , 
			} , 
		}; 

		foreach ( AssetsDataLoad.AssetsData data in data_list ) { 
			StartCoroutine( GameSystem.instance.assets_data_load.loadText(data) ); 
		}

		yield return null; 

		while (true) { 

			// The loop exits only when every item reports is_end; here the list holds one text
			// load.
			bool is_end = true; 
			foreach ( AssetsDataLoad.AssetsData data in data_list ) { 
				if ( data.is_end == false ) { 
					is_end = false; 
				}
			}

			if ( is_end ) { 
				break; 
			}
			yield return null;

		}

		is_end_ = true; 

		yield return null; 

	}


}
