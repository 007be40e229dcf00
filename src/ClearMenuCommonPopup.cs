/*
 * Popup that shows the characters currently flagged active as a row of toggleable icons. SetIcon
 * rebuilds the row from pooled prefabs and keeps the spawned icons in clear_icon_list_, so Reset
 * can return them to the pool. Taps come back through OnClickClearIcon. OK removes every character
 * flagged active in the manager's dictionary and closes toward the Select state; Cancel closes
 * toward Back. Start must run first, because it fills main_ and pool_, which SetIcon and Reset
 * use.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// クリア後のキャラ解除
/// </summary>
public class ClearMenuCommonPopup : PopupBase
{
	#region インスペクター参照
	[SerializeField]
	Transform	clear_charaicon_prefab_;

	[SerializeField]
	private UILabel		_popup_text;
	[SerializeField]
	private UILabel		_button_text;
	[SerializeField]
	private UILabel		_back_button_text;
	[SerializeField]
	private MenuWindow	_menu_window;
	[SerializeField]
	private	MenuPrefabBase	_meun_base;
	#endregion
	private	CharacterViewMain					 main_;
	private	PoolSystem							 pool_;
	public	PiyoOkCallBack						call_back_ok_;
	public	PiyoCancelCallBack					call_back_cancel_;
	private	List<ClearCharaIcon>				clear_icon_list_	=	new List<ClearCharaIcon>();
	/// <summary>
	/// Stays false until Start finishes, so OnEnable can tell the first activation from later ones.
	/// </summary>
	private bool								is_start_;
	
	/// <summary>
	/// Start
	/// </summary>
	public void Start () 
	{
		main_ = GameObject.Find ("CharacterViewMain").GetComponent<CharacterViewMain>();
		pool_ = GameSystem.instance.pool_system;
		Open();
		is_start_ = true;
	}

	void OnEnable()
	{
		// On first activation OnEnable runs before Start, and Start opens the popup itself. The
		// guard avoids a second open then, while still reopening on every later enable.
		if (is_start_)
		{
			Open();
		}
	}

	/// <summary>
	/// テキストをセット
	/// </summary>
	/// <param name="text">表示する文字列</param>
	public void SetMassage(String text)
	{  
		// The argument is a lookup key, not display text; both the string and its bitmap font come
		// from the text manager entry.
		TextManager.TextData textData = GameSystem.instance.text_manager.GetTextData(text);
		_popup_text.text = textData.text;
		_popup_text.bitmapFont = textData.font_;
	}
	
	/// <summary>
	/// 戻るボタンの文字列を設定
	/// </summary>
	/// <param name="text">表示する文字列</param>
	public void SetButtonText(String text)
	{
		// Skipped when no label is wired in the inspector; SetBackButtonText follows the same
		// pattern.
		if (_button_text != null)
		{
			TextManager.TextData textData = GameSystem.instance.text_manager.GetTextData(text);
			_button_text.text = textData.text;
			_button_text.bitmapFont = textData.font_;
		}
	}
	
	/// <summary>
	/// アイコンをセット
	/// </summary>
	public void SetIcon()
	{
		Open();
		// Clearing first keeps repeated calls from stacking a second row of icons.
		Reset();
		UserParam user_param=GameSystem.instance.data_system.user_param;
		int index=0;
		foreach(UserCharacterParam vcp in user_param.character_param) {
			if( main_.change_character_.chara_active_dictionary_[vcp.character_id] ){
				var t=pool_.Spawn("Menu",clear_charaicon_prefab_,default(Vector3),default(Quaternion),transform);
				// Centres the row at 150 units per icon with integer math. With 3 characters
				// half_width is 150 and icons sit at -150, 0, 150; with 4 it is 225, giving -225,
				// -75, 75, 225.
				var half_width = 150*(main_.change_character_.total_count_-1)/2;
				t.localPosition = new Vector3(-half_width+index*150,-50,0);
				t.localScale = new Vector3 (1.0f ,1.0f ,1.0f);
				t.gameObject.SetActive(true);
                
                // アイコン画像セットアップ
                ClearCharaIcon icon=t.gameObject.GetComponent<ClearCharaIcon>();
				icon.SetCallBack(OnClickClearIcon);
				icon.SetChara(vcp.character_id);

				clear_icon_list_.Add(icon);
				index++;
			}
		}
	}
	/// <summary>
	/// アイコンを削除
	/// </summary>
	public void Reset()
	{
		foreach(ClearCharaIcon ci in clear_icon_list_) {
			ci.SetActive(false);
			// SetActive(false) also hides the highlight, so a reused icon comes back unselected.
			pool_.Despawn("Menu",ci.transform);
		}
		clear_icon_list_.Clear();
	}

	/// <summary>
	/// アイコンねタッチ時コールバック
	/// </summary>
	/// <param name="tap_unit">タップされたアイコン</param>
	public void OnClickClearIcon(ClearCharaIcon tap_unit)
	{
		foreach(ClearCharaIcon ci in clear_icon_list_) {
			if(ci==tap_unit){
				ci.SetActive(!ci.active_);
			}
		}
	}
	
	/// <summary>
	/// OKボタンを押したときの処理
	/// </summary>
	public void PushOkButton()
	{
		UserParam user_param=GameSystem.instance.data_system.user_param;
		foreach(UserCharacterParam vcp in user_param.character_param) {
			// Every character flagged active is released from its position and deleted, in the
			// order of the user's character list.
			if( main_.change_character_.chara_active_dictionary_[vcp.character_id] ){
				main_.arrangement_service_.ReleasePosition(vcp.character_id);
				main_.change_character_.DeleteChara(vcp.character_id);
			}
		}
		// NextState is handed to Close and sends the menu base to its Select state.
		Close(NextState);
	}

	/// <summary>
	/// CancelButtonを押した時の処理
	/// </summary>
	public void PushCancelButton()
	{
		Close(BackState);
	}
	/// <summary>
	/// 再編成を行わずに次へ
	/// </summary>
	void NextState()
	{
		_meun_base.NextState("Select");
	}
	/// <summary>
	/// もう一度編成を行う メニューへ戻る
	/// </summary>
	void BackState()
	{
		_meun_base.NextState("Back");
	}

	public void SetBackButtonText(String text)
	{
		if (_back_button_text != null)
		{
			TextManager.TextData textData = GameSystem.instance.text_manager.GetTextData(text);
			_back_button_text.text = textData.text;
			_back_button_text.bitmapFont = textData.font_;
		}
	}

	public void SetWindowSize(float size)
	{
		_menu_window.scale_.y = size;
	}

}
