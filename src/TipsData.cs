/*
 * Loads a comma-separated tips table from data/tips/ through AssetsDataLoad and keeps one Param
 * per record. load starts loadTextCoroutine, whose completion handler loadText parses the text
 * with SetParam; is_load turns true after the loader reports the entry ended. GetCategoryList
 * picks one tip of a category by weight, and SetTex attaches a loaded texture to every tip naming
 * it as background or icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TipsData : MonoBehaviour {
	[System.Serializable]
	public class Param {
		public Texture			bg_texture;
		public Texture			icon_texture;
		public int				category = -1;
		public int				category_type = -1;
		public string			category_name = string.Empty;
		public string			comment = string.Empty;
		public int				type = -1;
		public int				flag = -1;
		public int				weight = -1;
		public int				level_max = -1;
		public int				level_min = -1;
		public string			bg_name = string.Empty;
		public string			icon_name = string.Empty;
		public int				text_type = -1;
		public string			title = string.Empty;
		public string			message = string.Empty;
	}

	bool					is_load_;

	List<Param>				param_list_ = new List<Param>();

	[SerializeField]
	AssetsDataLoad			assets_data_load_;

	public bool is_load{
		get{
			return is_load_;
		}
	}

	public List<Param> param_list {
		get{
			return param_list_;
		}
	}

	private void SetParam(string in_text) {
		string[] text_ex = in_text.Split(',');

		param_list_.Clear();
		// Parsing starts at entry 14, so the first 14 comma-separated entries are skipped, and
		// each record then consumes 14 consecutive entries in the field order below.
		for (int i = 14;i < text_ex.Length-1;) {
			Param param = new Param();
			
			param.category = Utility.intParse(text_ex[i++]);
			param.category_type = Utility.intParse(text_ex[i++]);
			param.category_name = text_ex[i++];
			param.comment = text_ex[i++];
			param.type = Utility.intParse(text_ex[i++]);
			param.flag = Utility.intParse(text_ex[i++]);
			param.weight = Utility.intParse(text_ex[i++]);
			param.level_max = Utility.intParse(text_ex[i++]);
			param.level_min = Utility.intParse(text_ex[i++]);
			param.text_type = Utility.intParse(text_ex[i++]);
			param.bg_name = text_ex[i++];
			param.icon_name = text_ex[i++];
			param.title = text_ex[i++];
			param.message = text_ex[i++];
			
			param_list_.Add(param);
		}
	}

	/// <summary>
	/// テキスト読み込み
	/// </summary>
	/// <param name="in_data">In_data.</param>
	public void loadText(AssetsDataLoad.AssetsData in_data) {
		// Empty text leaves param_list_ unchanged and only logs an error.
		if(in_data.text != string.Empty) {
			SetParam(in_data.text);
		}
		else{
			Debug.LogError("TipsData Not Text!!");
		}
	}

	/// <summary>
	/// テキストのコルーチン読み込み
	/// </summary>
	/// <returns>The text coroutine.</returns>
	/// <param name="in_name">In_name.</param>
	private IEnumerator loadTextCoroutine(string in_name) {
		is_load_ = false;

		AssetsDataLoad.AssetsData[] data_list = new AssetsDataLoad.AssetsData[]{
			new AssetsDataLoad.AssetsData{
				path			= "data/tips/",
				name			= in_name + ".txt",
				is_platform		= false,
				callback		= loadText,
				loadcall		= assets_data_load_.loadText
			}
		};
		foreach (var data in data_list) {
			StartCoroutine(data.loadcall(data));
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

		// is_load_ becomes true even if loadText logged an error, so an empty list can follow a
		// completed load.
		is_load_ = true;
	}

	/// <summary>
	/// 読み込み開始
	/// </summary>
	/// <param name="in_name">In_name.</param>
	public void load(string in_name) {
		StartCoroutine(loadTextCoroutine(in_name));
	}

	/// <summary>
	/// IDで検索
	/// </summary>
	/// <returns>The param.</returns>
	/// <param name="in_id">In_id.</param>
	public Param GetParam(int in_id) {
		// Looks up by list position, not by any field; an index past the end gives null.
		if(in_id < param_list_.Count) {
			return param_list_[in_id];
		}
		return null;
	}

	/// <summary>
	/// カテゴリーリスト検索
	/// </summary>
	/// <returns>The category list.</returns>
	/// <param name="in_category">In_category.</param>
	public List<Param>  GetCategoryList(int in_category){
		List<Param>	category_list = new List<Param>();

		foreach (var param in param_list_){
			if(param.category == in_category){
				// Tips of the category are tried in list order, each with a new roll from 0 to 99,
				// and the first whose weight exceeds its roll is taken. Weight 100 or more always
				// wins, 0 or -1 never. Example: weights 30 then 100 give the first about 30% of
				// the time, otherwise the second.
				int ran = UnityEngine.Random.Range(0,100);
				if(param.weight > ran){
					category_list.Add(param);
					break;
				}
			}
		}

		// If no roll succeeded, the first tip of the category is used; the result holds at most
		// one tip, and none when the category is absent.
		if(category_list.Count == 0){
			foreach (var param in param_list_){
				if(param.category == in_category){
					category_list.Add(param);
					break;
				}
			}
		}

		return category_list;
	}

	/// <summary>
	/// テクスチャーセット
	/// </summary>
	/// <param name="in_name">In_name.</param>
	/// <param name="in_tex">In_tex.</param>
	public void SetTex(string in_name,Texture in_tex){
		foreach (var param in param_list_){
			// Both checks run for every entry, so one texture can become the background of some
			// tips and the icon of others.
			if(param.bg_name == in_name){
				param.bg_texture = in_tex;
			}
			if(param.icon_name == in_name){
				param.icon_texture = in_tex;
			}
		}
	}
}
