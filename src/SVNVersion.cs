/*
 * At start, reads a revision text file from the local data path and shows the revision number
 * parsed from it on a label. Both callbacks send loaded text through the same parsing.
 */
using UnityEngine;
using System.IO;

public class SVNVersion : MonoBehaviour
{
	[SerializeField] private UILabel ver_text_;

	// Use this for initialization
	void Start ()
	{
		AssetsDataLoad.AssetsData ass_data = new AssetsDataLoad.AssetsData()
		{
			path = "data/",
			name = "svn_ver.txt",
			is_platform = false,
			callback = loadText,	/*ロード完了時コールバック*/
			is_end = false
		};
		
		SetSVNVer(UtilityIO.File.Read.TextName( GameSystem.instance.assets_data_load.getLocalPath(ass_data),ass_data.name ));
	}

	//テキストが読み込み終わった時にコールバックでよばれる
	public void loadText( AssetsDataLoad.AssetsData in_data ) {
		SetSVNVer( in_data.text );
	}
	
	public void loadEnd(AssetsDataLoad.AssetsParam in_param) {
		Debug.Log(this.GetType().ToString() + ".loadEnd:" + in_param.text);
		SetSVNVer(in_param.text);
	}

	void SetSVNVer( string text ) {
		const string LAST_WD_TEXT = "Last committed at revision";
		const string UPDATED_TEXT = "Updated to revision";
		int first_index = text.IndexOf(LAST_WD_TEXT) + LAST_WD_TEXT.Length;
		int last_index = text.IndexOf( UPDATED_TEXT );
		//最後の芸で使用している更新したビルドの数値を取得
		string result = text.Substring( first_index, last_index -first_index ).Trim();
		Debug.Log(result);
		this.ver_text_.text = string.Format("ver.{0}", result);
	}
}
