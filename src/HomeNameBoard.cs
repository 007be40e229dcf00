/*
 * Fills the name board. A key is looked up in the text manager to fill the name label, and the
 * same key with "_text" appended fills the flavor label. The back button is shown or hidden. Fonts
 * from the text data are applied only to labels that are not externalized with parameters.
 * Pressing back forwards to the callback of the parent ComprehensiveMenu.
 */
using UnityEngine;

public class HomeNameBoard : MenuPrefabBase
{
	//==========================================================================
	// 別クラス参照部分
	//==========================================================================
	/// <summary>
	/// もどるボタン
	/// </summary>
	[SerializeField]
	private Common.UI.ButtonObj back_button_;

	//==========================================================================
	// 名前ボードの操作
	//==========================================================================
    [SerializeField]
    private UILabel name_text_;
    [SerializeField]
    private UILabel flavor_text_;

    //==========================================================================
	// 名前テキストの更新
	// param:表示の更新を行う文字列のキー
	//==========================================================================
    public void SetNameText(string key)
    {
        // The text data for the key supplies both the string and the font.
        TextManager text_manager = GameSystem.instance.text_manager;
        TextManager.TextData text_data = text_manager.GetTextData(key);
        name_text_.text = text_data.text;

        // The flavor key is derived from the name key; for example, "home" looks up "home_text".
        SetFlavorText(key + "_text");

        ExternalizedUILabel externalized_label = name_text_ as ExternalizedUILabel;

        // The font comes from the text data when the label is a plain UILabel, or an
        // ExternalizedUILabel with no param_objects_. Otherwise the label keeps its own font.
        if (externalized_label == null || externalized_label.param_objects_.Count == 0)
        {
            // フォント仕様
            name_text_.bitmapFont = text_data.font_;
        }
    }
    
    public void SetFlavorText(string key)
    {
        TextManager text_manager = GameSystem.instance.text_manager;
        TextManager.TextData text_data = text_manager.GetTextData(key);

        // A missing flavor key logs a warning and leaves the previous flavor text unchanged.
        if (text_data == null)
        {
            Debug.LogWarning("SetFlavorText NULL!!  Key = " + key);
            return;
        }

        flavor_text_.text = text_data.text;
        // The width is set after MakePixelPerfect so that the label matches the printed size of
        // the new text.
        flavor_text_.MakePixelPerfect();
        flavor_text_.width = (int)flavor_text_.printedSize.x;

        ExternalizedUILabel externalized_label = flavor_text_ as ExternalizedUILabel;
		
        if (externalized_label == null || externalized_label.param_objects_.Count == 0)
        {
            // フォント仕様
            flavor_text_.bitmapFont = text_data.font_;
        }
	}

	//==========================================================================
	// 名前ボードの設定
	//--------------------------------------------------------------------------
	// param:表示の更新を行う文字列のキー、もどるボタンの有効状態
	//--------------------------------------------------------------------------
	// return:なし
	//==========================================================================
	public void SetNameBoard(string key, bool back_button_enabled)
	{
        // バックボタンの有効状態の切り替え
		back_button_.gameObject.SetActive(back_button_enabled);
        // キーから名前文字列に変換
		SetNameText(key);
	}
	
	//==========================================================================
	// ボタンの表示切り替え
	//==========================================================================
	public override void SetButtonGroup(ButtonState group)
	{
		// 親クラスのメソッドをコール
		base.SetButtonGroup(group);

		// ボタンの表示切り替え
		back_button_.state = group;
	}

	//==========================================================================
	// もどるボタン押下時のコールバック
	//==========================================================================
	/// <summary>
	/// もどるボタン押下時のコールバック
	/// </summary>
	private void PushBackButton()
	{
		// The parent object must carry a ComprehensiveMenu whose back_button_callback_ is
		// assigned.
		transform.parent.GetComponent<ComprehensiveMenu>().back_button_callback_();
	}
}
