using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of every master-data table. TObj is the asset type registered in list_ (one entry per
/// asset), TParam the serializable wrapper that holds the working list (param_.list_), TData the
/// row type. A table is filled from the server (SetDictionaryData in the subclass), from another
/// table (SetParam), or from its save file (LoadDictionary), which SaveDictionary writes.
/// Save and load run over several frames: is_end turns true when they finish and is_load tells
/// whether the last load found a file.
/// </summary>
[System.Serializable]
public abstract class DictionaryDataBase<TObj, TParam, TData> : MonoBehaviour
	where TParam : class, new()
{
	/// <summary>
	/// Assets registered on the object; subclasses gather their rows into param_ on Awake.
	/// </summary>
	[SerializeField]
	protected List<TObj> list_ = new List<TObj>();

	/// <summary>
	/// The working table.
	/// </summary>
	[SerializeField]
	public TParam param_ = new TParam();

	private bool is_end_ = false;
	private bool is_load_ = false;

	// 保存先フォルダ
	private string path_ = string.Empty;

	public TParam param { get { return param_; } }

	/// <summary>
	/// Becomes false when a save or load starts and true once it has finished.
	/// </summary>
	public bool is_end { get { return is_end_; } }

	/// <summary>
	/// True when the last load found saved data and put it into the table.
	/// </summary>
	public bool is_load { get { return is_load_; } }

	/// <summary>
	/// Replaces the table with a copy of in_param.
	/// </summary>
	public abstract void SetParam(TParam in_param);

	/// <summary>
	/// 初期化（保存先の設定）
	/// </summary>
	public void Init()
	{
		path_ = UtilityIO.getSavePath() + "save/";
	}

	private string file_path
	{
		get
		{
			if (string.IsNullOrEmpty(path_))
			{
				Init();
			}
			return path_;
		}
	}

	/// <summary>
	/// The save file of this table, named after its wrapper type, so each table has its own file.
	/// </summary>
	private string file_name
	{
		get { return "Seven_Data_" + typeof(TParam).Name; }
	}

	/// <summary>
	/// Deletes the save file and empties the table.
	/// </summary>
	public void ClearDictionary()
	{
		GameSystem.instance.thread_file_ctrl.FileDelete(file_path, file_name);
		SetParam(new TParam());
		is_load_ = false;
	}

	/// <summary>
	/// Writes the table to its save file; is_end turns true once the file is written.
	/// </summary>
	public void SaveDictionary()
	{
		is_end_ = false;
		StartCoroutine(FileWriteWait(file_path, file_name));
	}

	/// <summary>
	/// Reads the table from its save file. The read runs over several frames, so the result is
	/// always true: wait for is_end, then check is_load.
	/// </summary>
	public bool LoadDictionary()
	{
		is_end_ = false;
		is_load_ = false;
		StartCoroutine(FileReadWait(file_path, file_name));
		return true;
	}

	private IEnumerator FileWriteWait(string in_file_path, string in_file_name)
	{
		yield return GameSystem.instance.thread_file_ctrl.JsonFileWrite<TParam>(in_file_path, in_file_name, param_);
		is_end_ = true;
	}

	private IEnumerator FileReadWait(string in_file_path, string in_file_name)
	{
		// No file (an empty read) leaves the table as it is and is_load false.
		yield return GameSystem.instance.thread_file_ctrl.JsonFileRead<TParam>(in_file_path, in_file_name, data =>
		{
			if (data == null) return;
			SetParam(data);
			is_load_ = true;
		});
		is_end_ = true;
	}
}
