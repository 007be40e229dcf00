/*
 * Fills the UILabel on the same object with the TextManager text found under _Key, formatting in
 * _InsertTexts when there are any. Start fetches the text manager and the label once, then
 * localizes. The Key and InsertText setters run Start first if needed, so they can be set before
 * Unity calls it.
 */
using UnityEngine;

/// <summary>
/// UILabelにセットする文字列をローカライズデータから取得してセット.
/// </summary>
[RequireComponent(typeof(ExternalizedUILabel))]
public class LocalizeUILabel : MonoBehaviour
{
	[SerializeField]
	private string[] _InsertTexts;

	[SerializeField]
	private string _Key;

	private UILabel ui_label_;
	private bool is_start_ = false;
	private TextManager text_manager_;
	private TextManager.TextData text_data_;


	public string Key {
		get {
			return _Key;
		}
		set {
			if (_Key == value) return;
			_Key = value;

			if(!is_start_) Start();
			Localize();
		}
	}

	/// <summary>
	/// ui_label_ is assigned in Start, so this property needs Start to have run.
	/// </summary>
	public Color color {
		set {
			ui_label_.color = value;
		}

		get {
			return ui_label_.color;
		}
	}

	/// <summary>
	/// 直接文字列をセット.
	/// </summary>
	public void SetText(string text) {
		if(!is_start_) Start();

		// An empty string leaves the label as it is. Otherwise _Key is cleared, so setting Key
		// back to its old value localizes again.
		if (text != string.Empty) {
			ui_label_.text = text;
			_Key = string.Empty;
		}
	}

	public TextManager.TextData GetTextData() {
		return text_data_;
	}

	public string[] InsertText {
		get {
			return _InsertTexts;
		}
		set {
			if (_InsertTexts == value) return;
			_InsertTexts = value;

			if(!is_start_) Start();
			Localize();
		}
	}
	void Start()
	{
		// 複数から呼ばれる可能性が有るので、多重呼び出しを回避しておく.
		if (is_start_ == false) {
			text_manager_ = GameSystem.instance.text_manager;
			is_start_ = true;
			
			ui_label_ = GetComponent<UILabel>();
			
			Localize();
		}
	}
	
	// ローカライズ文章セット.
	void Localize() {
		text_data_ = text_manager_.GetTextData(_Key);
		// An unknown or empty key leaves the label text unchanged, and GetTextData then returns
		// null.
		if (text_data_ == null) {
			return;
		}
		string t = text_data_.text;
		if(_InsertTexts != null && _InsertTexts.Length > 0) {
			// For example, text "Lv {0}" with insert texts ["5"] becomes "Lv 5".
			t = string.Format(t, _InsertTexts);
		}
		ui_label_.text = t;
	}
}
