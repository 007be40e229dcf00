/*
 * Loads localized text for the current locale from asset bundles and serves it by key. load starts
 * LoadCoroutine, which asks game_system_'s asset loader for the bundle, waits for it to finish,
 * and hands the result to LoadTextAssets. That method picks the text assets whose names match the
 * requested tags, and LoadTextCore parses each JSON array of Key/Text/Font entries into a TagData
 * appended to tag_data_list_. Lookups search that list. is_load is false from the start of a load
 * until it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class TextManager : MonoBehaviour {

	/// <summary>
	/// ファイル捌くときに渡しておく引数.
	/// </summary>
	public class Argument : AssetsDataLoad.AssetsArgument {
		/// <summary>
		/// The default holds a single empty tag name, which matches only an asset with an empty
		/// name.
		/// </summary>
		public string[] 	tag_list = new string[] {string.Empty};
	}


	[System.Serializable]
	public class TagData {
		public string				tag;			// タグの名前.
		public List<TextData>		data;
	};

	[System.Serializable]
	public class TextData {
		public string		key;					// textにアクセスするキー.
		public string 		text; 					// 言語別の文章.
		public UIFont 		font_;
	}

	[SerializeField]
	private List<UIFont> font_data_list_ = new List<UIFont>();

	private bool is_load_ = false;
	public bool is_load { get { return is_load_; } }

	// ココからファイルのヘッダーで定義.
	private List<TagData>	tag_data_list_ = new List<TagData>();

	private GameSystem 		game_system_;
	private string			locale_id_ = "jp";
	public string locale_id { get { return locale_id_; } }

	private string[] tag_name_list_ = new string[] { "battle", "common", "costume", "weapon", "enemy_name", "enemy_skill", "girls_name", "menu", "menu_album", "menu_arena", "menu_challenge", "challenge_title", "challenge_text", "menu_kanshou", "menu_follow", "menu_mailbox", "menu_memoria", "menu_mission", "mission_explain", "menu_option", "menu_roulette", "menu_speedrun", "menu_synthesis", "menu_piece", "menu_profile", "menu_present", "quest_menu", "quest_result", "speedrun_result", "sub_skill", "wp_skill", "ability", "accessory", "passive_action", "item", "shop", "package", "symbol" };

	public void Awake() {
	}

	public void Start() {
		// game_system_ is set only here, so load should be called after Start has run.
		game_system_		= GameSystem.instance;
	}

	// 起動時に終了待ちすごく気になるので、隙を見て後で呼び出すと良い.
	// でもこれは毎回呼んだ方がいい気がする.
	public void load() {
		string in_path = "AssetBundle/Language/System/";
		// With the default locale the bundle name is "jp_textdata".
		string in_name = locale_id_ + "_textdata";


		StartCoroutine(LoadCoroutine(in_path, in_name, tag_name_list_));
	}

	public void load(string in_path, string in_name, string[] in_tag) {
		StartCoroutine(LoadCoroutine(in_path, in_name, in_tag));
	}

	// TagとKeyでTextDataを取得する
	public TextData GetTextData(string tag, string in_key) {

		if (string.IsNullOrEmpty(in_key) == true) {
			return null;
		}

		TagData tag_data = tag_data_list_.Find(_s => _s.tag == tag);
		if (tag_data == null) {
			return null;
		}
		TextData data = tag_data.data.Find(_s => _s.key == in_key);
		return data;
	}
	public TextData GetTextData(string in_key) {

		if (string.IsNullOrEmpty(in_key) == true) {
			return null;
		}

		// Tags are searched in the order they were added, so when two tags share a key the
		// earlier-loaded one wins.
		foreach (var tag_data in tag_data_list_) {
			foreach (var data in tag_data.data) {
				if (data.key == in_key ) {
					return data;
				}
			}
		}
		return null;
	}

	// 登録したタグを削除
	public bool DeleteTagText(string in_tag) {
		if (string.IsNullOrEmpty(in_tag) == true) {
			return false;
		}
		TagData tagdata = null;
		// There is no break, so if the tag was added more than once the last match is removed and
		// earlier copies stay.
		foreach (var tag_data in tag_data_list_) {
			if (tag_data.tag == in_tag) {
				tagdata = tag_data;
			}
		}
		if (tagdata == null) {
			return false;
		}
		tag_data_list_.Remove(tagdata);

		return true;
	}

	/// <summary>
	/// 渡されたタグで登録されているかどうかをチェック.
	/// </summary>
	public bool IsTag(string[] in_tag_list) {
		bool flag = false;

		for (int i = 0; i < in_tag_list.Length; ++i) {
			foreach (var tag_data in tag_data_list_) {
				if (tag_data.tag == in_tag_list[i]) {
					flag = true;
				}
			}
		}

		return flag;
	}


	/// <summary>
	/// コルーチン.
	/// </summary>
	private IEnumerator LoadCoroutine(string in_path, string in_name, string[] in_tag) {
		is_load_ = false;

		// IsTag is true when any one requested tag is already loaded. In that case nothing is
		// loaded, including requested tags that are still missing.
		if (IsTag(in_tag) == false) {
			Argument arg = new Argument{ tag_list = in_tag };

			AssetsDataLoad.AssetsData data = new AssetsDataLoad.AssetsData();
			data.path			= in_path;
			data.name			= in_name;
			data.is_platform	= true;
			data.callback		= LoadTextAssets;
			data.argument		= arg;

			// The loader fills data and sets is_end; LoadTextAssets receives the data through the
			// callback together with arg.
			StartCoroutine(game_system_.assets_data_load.loadAsset(data));

			// Polls once per frame; is_load stays false until is_end is set.
			while (true) {
				if (data.is_end) {
					break;
				}
				yield return null;
			}
		}

		is_load_ = true;
	}

	/// <summary>
	/// ファイルの展開.
	/// </summary>
	private void LoadTextAssets(AssetsDataLoad.AssetsData in_data) {
		Argument arg = in_data.argument as Argument;

		// Tags are processed in tag_list order, so their TagData entries are appended in that
		// order. That order decides which text wins in the key-only lookup.
		for (int j = 0; j < arg.tag_list.Length; ++j) {
			for (int i = 0; i < in_data.assets_list.Count; ++i) {
				if (arg.tag_list[j] == in_data.assets_list[i].name) {
					TextAsset json_text = in_data.assets_list[i] as TextAsset;
					LoadTextCore(in_data.assets_list[i].name, json_text);
				}
			}
		}
	}

	// 実処理.
	private void LoadTextCore(string in_tag, TextAsset json_text) {
		TagData tagdata = new TagData();
		tagdata.tag = in_tag;
		tagdata.data = new List<TextData>();

		IList list = MiniJSON.Json.Deserialize(json_text.text) as IList;
		// A file that is not a JSON array adds no TagData, so its tag stays unregistered and a
		// later load will try it again.
		if (list == null) return;

		for (var i = 0; i < list.Count; i++) {
			var current = list[i] as IDictionary;
			if (current == null) {
				continue;
			}

			var key = (string)current["Key"];
			var text = (string)current["Text"];
			int font_index = 0;
			if (current.Contains("Font"))
			{
				// MiniJSON yields numbers as long, hence the double cast.
				font_index = (int)(long)current["Font"];
			}

			TextData content = new TextData {
				key = key,
				text = text,
				// An index past font_data_list_ (an empty list included) leaves the text without a font.
				font_ = font_index < font_data_list_.Count ? font_data_list_[font_index] : null
			};

			tagdata.data.Add(content);

			// The parsed entries are emptied once their values have been copied into TextData.
			current.Clear();
			current = null;
		}

		list.Clear();
		list = null;
		json_text = null;

		// The TagData is appended even if its tag already exists; it is not merged with the
		// earlier one.
		tag_data_list_.Add(tagdata);
	}
}
