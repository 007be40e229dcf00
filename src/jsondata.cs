/*
 * Holds one JSON document as text and reads and writes it through UtilityIO under
 * _player_prefs_name. It converts the text to and from LitJson objects or typed values. The class
 * shares LitJson's JsonData name, so LitJson's type is written fully qualified here.
 */
using UnityEngine;

using System.IO;

using LitJson;

//---------------------------
// JSON
//---------------------------
public class JsonData{
	//-------------------
	// Field
	//-------------------
	public string		_player_prefs_path	= string.Empty;
	public string		_player_prefs_name	= string.Empty;
	public string		_json_text			= string.Empty;
	public bool			_rijndael			= false;

	//-------------------
	// パラメータ削除
	//-------------------
	public void ClearParam()
	{
			UtilityIO.Delete.File( _player_prefs_name );
	}

	//-------------------
	// パラメータ保存
	//-------------------
	public void SaveParam() {
	    UtilityIO.File.Write.TextName( _player_prefs_name, _json_text );
	}

	//-------------------
	// パラメータ読込
	//-------------------
	public bool LoadParam()
	{
		_json_text = UtilityIO.File.Read.TextName( _player_prefs_name, "utf-8" );
		bool is_read = true;
		// Only an exact empty string counts as nothing read.
		if( _json_text == string.Empty ) {
			is_read = false;
		}
		return is_read;
	}

	//-------------------
	// JSON実体取得
	//-------------------
	public LitJson.JsonData JsonParse()
	{
		LitJson.JsonData json_data;
		try {
			json_data = JsonMapper.ToObject( _json_text );
		}
		catch(System.Exception ex) {
			// Parse failures are logged and return null; the generic JsonParse below lets them
			// throw instead.
			Debug.LogError( "Error : " + ex);
			return null;
		}
		return json_data;
	}
	
	//-------------------
	// JSON実体取得
	//-------------------
	public T JsonParse<T>()
	{
		return JsonMapper.ToObject<T>( _json_text );
	}
	
	//-------------------
	// JSON化
	//-------------------
	public void ToJsonParse<T>( T data )
	{
		// Only updates the text in memory; SaveParam must follow to write it out.
		_json_text = JsonMapper.ToJson( data );
	}
}
