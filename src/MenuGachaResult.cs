/*
 * Drives the gacha result screen, which opens the drawn capsules one at a time. Init spawns one
 * pooled capsule per get_item_list entry and starts StartEffect at index 0. When a capsule
 * finishes opening, it calls back either OpenNextCapsule directly or, for new items,
 * NewEffectStart, which ends in NewEffectEnd and then OpenNextCapsule. After the last capsule,
 * EndOpenCapsule repeats a lottery-list request until it succeeds (except in the newbie tutorial),
 * then shows the OK and retry buttons and enables capsule taps that open detail windows.
 * icon_index_, now_gacha_capsule_ and quick_flag_ carry the progress shared between these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common.UI;

public class MenuGachaResult : MenuPrefabBase
{
	[SerializeField]
	private ScrollList			scroll_list_;
	[SerializeField]
	private Transform			capsule_prefab_;
	[SerializeField]
	private Transform			new_get_memoria_prefab_;
	[SerializeField]
	private GameObject			list_obj_;
	[SerializeField]
	private GameObject			ok_button_;
	[SerializeField]
	private GameObject			retry_button_;

	/// <summary>
	/// The costume or weapon detail window spawned by PushGachaCapsule. EndWindow despawns it and
	/// resets it to null.
	/// </summary>
	private Transform			detail_window_;
	[SerializeField]
	private Transform			costume_detail_prefab_;
	[SerializeField]
	private Transform			weapon_detail_prefab_;
	/// <summary>
	/// Added to the list's base y while the new-item effect plays, moving the capsule list up by
	/// 1000 units; NewEffectEnd moves it back.
	/// </summary>
	private float				list_obj_move_y	= 1000.0f;

	/// <summary>
	/// Set while a detail window is open, so that further capsule taps are ignored until EndWindow
	/// clears it.
	/// </summary>
	private bool				push_icon_;
	private List<MenuGachaCapsule>	icon_list_ = new List<MenuGachaCapsule>();
	/// <summary>
	/// Written by CostConnect and polled by EndOpenCapsule. The end flag is reset to false at the
	/// start of each request.
	/// </summary>
	private bool				cost_connect_is_end_;
	private bool				cost_connect_is_error_;
	/// <summary>
	/// The capsule currently being opened, read by NewEffectStart, NewEffectEnd and PushFull.
	/// </summary>
	private MenuGachaCapsule	now_gacha_capsule_;

	[SerializeField]
	private BoxCollider			collider_whole_;
	[SerializeField]
	private BoxCollider			collider_area_;

	/// <summary>
	/// Resting y of the list, captured in Init and restored after each capsule and after the
	/// new-item effect.
	/// </summary>
	private float				list_obj_base_y;
	/// <summary>
	/// Set by PushFull, and cleared again by OpenNextCapsule before each following capsule and by
	/// Reset.
	/// </summary>
	private bool				quick_flag_;
	private Transform			new_effect_;

	private PoolSystem			pool_;
	private MenuGachaMain		main_;
	private GachaSystem			gacha_system_;

	/// <summary>
	/// Index of the capsule being opened. icon_list_ is filled in get_item_list order, so the same
	/// index is valid in both lists.
	/// </summary>
	private int					icon_index_ = 0;

	public override void Init()
	{
		// main_ is looked up by object name only once; later Init calls reuse it.
		if (main_ == null) {
			GameObject game_object = GameObject.Find ("MenuGachaMain");
			main_ = game_object.GetComponent<MenuGachaMain> ();
		} 
		pool_ = GameSystem.instance.pool_system;
		gacha_system_ = GameSystem.instance.data_system.gacha_system;
		// Reset despawns the previous draw's capsules before new ones are spawned, so icon_list_
		// holds only this draw.
		Reset();
		icon_index_ = 0;

		list_obj_.SetActive(true);
		list_obj_base_y	= list_obj_.transform.localPosition.y;

		// Spawns one capsule per drawn item under this object and adds it to the scroll list in
		// draw order. Its sprite and aura come from the item's rarity.
		for(int i = 0; i < gacha_system_.get_item_list.Count; i++)
		{
			Transform t_transform;
			PoolSystem pool = null;
			pool = GameSystem.instance.pool_system;
			
			t_transform = pool.Spawn("Menu", capsule_prefab_, Vector3.zero, Quaternion.identity, base.transform);
			MenuGachaCapsule capsule = t_transform.GetComponent<MenuGachaCapsule>();
			capsule.SetSpriteName(gacha_system_.get_item_list[i].rare);
			capsule.SetCapsuleAura(gacha_system_.get_item_list[i].rare);
			icon_list_.Add(capsule);
			scroll_list_.SetList(t_transform);
			
			capsule.SetNew(false);
			// 当たり演出中のクリックを防ぐ
			MenuGachaCapsuleButton gachaCapsuleButton = t_transform.GetComponent<MenuGachaCapsuleButton>();
			gachaCapsuleButton.collider_.enabled = false;
		}
		scroll_list_.AlignmentList();
		scroll_list_.Reset();

		// The area collider is enabled only when more than 10 items were drawn; for example, 11
		// items enable it and 10 leave it off.
		if (gacha_system_.get_item_list.Count <= 10) {
			collider_area_.enabled = false;
		} else {
			collider_area_.enabled = true;
		}

		// 背景を切り替える.
		main_.SetResultBgActive(true);

		// 前回の結果のSEを止める.
		GameSystem.instance.data_system.gacha_system.gacha_sound_manager.StopAllSE();
		
		// Starts the chain at the first capsule. Only index 0 waits 0.5 seconds before opening.
		StartCoroutine(StartEffect(0));
	}

	private void OnDespawned() {
		// 背景を戻す.
		main_.SetResultBgActive(false);
	}

	/// <summary>
	/// Called when a capsule finishes opening or from NewEffectEnd. It restores the list position,
	/// advances icon_index_ by one, and either opens the next capsule or, past the last index, ends
	/// the draw. It must therefore run exactly once per capsule.
	/// </summary>
	public void OpenNextCapsule ()
	{
		collider_whole_.enabled = false;
		quick_flag_ = false;

		list_obj_.SetActive(true);
		Vector3 p = new Vector3 (list_obj_.transform.localPosition.x, list_obj_base_y);
		list_obj_.transform.localPosition = p;
		
		icon_index_++;
		if (icon_index_ < gacha_system_.get_item_list.Count) {
			StartCoroutine (StartEffect (icon_index_));
		} else {
			// ガシャ終了
			StartCoroutine (EndOpenCapsule ());
		}
	}

	private IEnumerator EndOpenCapsule()
	{
		// cost通信処理
		if (!GameSystem.instance.tutorial_system.is_newbie_tutorial) {
			// Outside the newbie tutorial, the request is repeated until CostConnect reports
			// success. The inner loop checks the end flag once per frame.
			while (true) {
				StartCoroutine (CostConnect ());
				while (true) {
					if (cost_connect_is_end_ == true) {
						break;
					}
					yield return null;
				}
				if(cost_connect_is_error_ == false) {
					break;
				}
			}
		}

		yield return null;

		// ガシャで取得したものの中にNewMemoriaが存在してるかでポップアップメッセージ変更
		if (gacha_system_.get_still_flag) {
			StartCoroutine(PopupCoroutine());
		}
		else {
			SetButtonActive(true);
		}

		// Capsule taps become possible only here, after every capsule has opened; Init disabled
		// them.
		foreach (MenuGachaCapsule capsule in icon_list_)
		{
			MenuGachaCapsuleButton gachaCapsuleButton = capsule.GetComponent<MenuGachaCapsuleButton>();
			gachaCapsuleButton.collider_.enabled = true;
		}
		// Returns any still transform held by a drawn item to the Menu pool.
		foreach(GetGachaItemData item_data in GameSystem.instance.data_system.gacha_system.get_item_list)
		{
			if (item_data.still_tf_ != null)
				GameSystem.instance.pool_system.Despawn("Menu", item_data.still_tf_, 0.0f);
		}
	}

	/// <summary>
	/// Opens a Normal-mode popup with the gacha_still_open text keys. Its OK callback goes through
	/// PopupClose, which closes the popup and then shows the OK and retry buttons.
	/// </summary>
	private IEnumerator PopupCoroutine()
	{
		bool popup_closed = false;
		PopupSystem popup_system = GameSystem.instance.popup_system;
		PopupParam popup_param	 = new PopupParam();
		popup_param.popup_mode_	= PopupMode.Normal;
		popup_param.header_text_key_ = "gacha_still_open_title";
		popup_param.popup_text_key_ = "gacha_still_open_contents";
		popup_param.ok_call_back_ = ()=>	// OK
		{
			PopupClose();
		};
		popup_param.end_animation_call_back_ = ()=>{
			popup_closed = true;
		};
		popup_system.param_	= popup_param;
		popup_system.OpenWindow();
		while(popup_closed) {
			yield return null;
		}
	}

	private void PopupClose()
	{
		PopupSystem popup_system = GameSystem.instance.popup_system;
		popup_system.Close();

		SetButtonActive(true);
	}

	/// <summary>
	/// Sends the lottery-list request while the loading animation plays and checks is_end each
	/// frame. Both flags are set together, so EndOpenCapsule sees the end and the error state in
	/// the same frame.
	/// </summary>
	private IEnumerator CostConnect()
	{
		gatshaGetLotteryListAPI api = new gatshaGetLotteryListAPI ();
		cost_connect_is_end_ = false;
		cost_connect_is_error_ = false;

		main_.PlayLoadingAnim ();

		api.Request ();
		
		while(true) {
			if (api.is_end==true) {
				break;
			}
			yield return null;
		}

		if (api.is_error == true) {
			main_.StopLoadingAnim ();
			
			cost_connect_is_end_ = true;
			cost_connect_is_error_ = true;
			yield break;
		}

		main_.StopLoadingAnim ();

		cost_connect_is_end_ = true;
		cost_connect_is_error_ = false;

		yield return null;
    }

	/// <summary>
	/// Builds the capsule at index i from the matching get_item_list entry, waits one frame, then
	/// opens it. New items route completion to NewEffectStart; other items play the open sound and
	/// route straight to OpenNextCapsule. i must be below icon_list_.Count.
	/// </summary>
	public IEnumerator StartEffect (int i)
	{
		// On while a capsule opens; NewEffectStart, OpenNextCapsule and PushFull turn it off.
		collider_whole_.enabled = true;
		
		if (i == 0) {
			yield return new WaitForSeconds (0.5f);
		}

		MenuGachaCapsule l_icon = icon_list_ [i];
		now_gacha_capsule_ = l_icon;
		l_icon.Reset();
		l_icon.CreateIcon(gacha_system_.get_item_list[i].item_kind, gacha_system_.get_item_list[i], PushGachaCapsule);

		yield return null;

		if(l_icon.item_data_.new_get) {
			l_icon.OpenCapsule(NewEffectStart, quick_flag_);
		} else {
			GameSystem.instance.data_system.gacha_system.gacha_sound_manager.PlaySEGachaOpenCapsule();
			l_icon.OpenCapsule(OpenNextCapsule, quick_flag_);
		}
	}

	public void NewEffectStart ()
	{
		collider_whole_.enabled = false;

		// Still items always play the full effect, and other items play it only when quick_flag_
		// is false. A quick non-still item goes straight to NewEffectEnd.
		if (now_gacha_capsule_.item_data_.still || !quick_flag_) {
			main_.camera3d_tf_.gameObject.SetActive (false);
			// Moves the list up by list_obj_move_y. The 3D camera and the background are hidden
			// while the effect is shown.
			Vector3 p = new Vector3 (list_obj_.transform.localPosition.x, list_obj_base_y + list_obj_move_y);
			list_obj_.transform.localPosition = p;
			new_effect_ = pool_.Spawn ("Menu", new_get_memoria_prefab_, Vector3.zero, Quaternion.identity, null);
			new_effect_.localScale = Vector3.one;
			new_effect_.localPosition = Vector3.zero;
			new_effect_.parent = null;
			main_.back_obj.SetActive (false);

			MenuGetNewMemoria menu_get_new_memoria = new_effect_.GetComponent<MenuGetNewMemoria> ();
			// 立ち絵のテクスチャは既にロード済みなので立ち絵非表示オプションのときもロードしなくていい.
			menu_get_new_memoria.SetModelAlreadyLoad(true);
			menu_get_new_memoria.SetStillSprite(true, now_gacha_capsule_.item_data_.still_texture_);
			// icon_index_ points at the same entry as now_gacha_capsule_, because StartEffect is
			// always called with the current icon_index_.
			menu_get_new_memoria.StartEffect(gacha_system_.get_item_list[icon_index_].item_id_,
				gacha_system_.get_item_list[icon_index_].still,NewEffectEnd);
		} else {
			NewEffectEnd();
		}
	}

	public void NewEffectEnd ()
	{
		// new効果で変化した物を戻す
		list_obj_.SetActive (true);
		Vector3 p = new Vector3 (list_obj_.transform.localPosition.x, list_obj_base_y);
		list_obj_.transform.localPosition = p;
		if( new_effect_ != null) {
			pool_.Despawn("Menu", new_effect_, 0.0f);
			new_effect_ = null;
		}
		
		// Marks the capsule as new only at this point; Init set every capsule to not new.
		now_gacha_capsule_.SetNew (true);
		now_gacha_capsule_.UpdateNew();
		main_.back_obj.SetActive (true);
		
		GameSystem.instance.data_system.gacha_system.gacha_sound_manager.StopAllSE();

		// Starts the next capsule before re-enabling the camera and notifying the tutorial system.
		OpenNextCapsule();

		main_.camera3d_tf_.gameObject.SetActive (true);

		GameSystem.instance.tutorial_system.Call_OnCommunicationEnded(typeof(MenuGachaResult).Name);
    }

	/// <summary>
	/// Reset this instance.
	/// </summary>
	public void Reset()
	{
		// Despawns every capsule from the previous draw and hides the result buttons. pool_ must
		// already be set, which Init does before calling this.
		foreach (MenuGachaCapsule l_icon in icon_list_) {
			l_icon.Reset ();
			pool_.Despawn ("Menu", l_icon.transform, 0.0f);
		}

		icon_list_.Clear();
		SetButtonActive (false);
		quick_flag_ = false;

		collider_whole_.enabled = true;
	}

	/// <summary>
	/// Pushs the ok button.
	/// </summary>
	public void PushOkButton()
	{
		Reset ();
		PushButton();

		NextState ("OK");
	}

	/// <summary>
	/// Pushs the retry button.
	/// </summary>
	public void PushRetryButton()
	{
		PushButton();
		
		GachaSystem gacha_system = GameSystem.instance.data_system.gacha_system;
		// Re-selects the gacha chosen before the draw, so the retry uses the same gacha data.
		MenuGachaData in_info = gacha_system.gacha_data_list[ gacha_system.select_gacha_index ];
		gacha_system.select_data = in_info;

		string return_state = "RETRY";
		// The state defaults to RETRY, and each shortage or full-inventory result replaces it with
		// its own state name. The gem case also records Menu_Gacha as the scene to return to, and
		// the full cases record which inventory is full.
		MenuGachaMain.IsPlayGachaResult result = main_.IsPlayGacha();
		switch(result) {
		case MenuGachaMain.IsPlayGachaResult.GemShortage_:
			GameSystem.instance.data_system.menu_system.back_scene_ = "Menu_Gacha";
			return_state = "GemShortage";
			break;
		case MenuGachaMain.IsPlayGachaResult.FriendShortage_:
			return_state = "FriendShortage";
			break;
		case MenuGachaMain.IsPlayGachaResult.CostumeFull_:
			main_.memoria_full = GachaMemoriaFull.Costume_;
			return_state = "CostumeFull";
			break;
		case MenuGachaMain.IsPlayGachaResult.WeaponFull_:
			main_.memoria_full = GachaMemoriaFull.Weapon_;
			return_state = "WeaponFull";
			break;
		}

		NextState (return_state);
	}

	/// <summary>
	/// Pushs the button.
	/// </summary>
	private void PushButton()
	{
		// Unloads unused assets and forces a garbage collection before leaving the result, then
		// plays the select sound.
		Resources.UnloadUnusedAssets ();
		System.GC.Collect ();

		StopCoroutine ("StartEffect");

		GameSystem.instance.data_system.gacha_system.gacha_sound_manager.PlaySESelect();
	}

	/// <summary>
	/// Pushs the gacha capsule.
	/// </summary>
	/// <param name="item_data">Item data.</param>
	private void PushGachaCapsule (GetGachaItemData item_data)
	{
		if (push_icon_) {
			return;
		}
		
		// The kind is the id divided by 10,000,000 using integer division; for example, id
		// 10000123 gives 1, which is then matched against ItemKind.
		int l_id = item_data.item_id_;
		int l_kind_id = l_id / 10000000;
		switch (l_kind_id) {
		case (int)ItemKind.Costume:
		case (int)ItemKind.Weapon:
			
			UserEquipParam user_equip = new UserEquipParam ();
			user_equip.id = l_id;
			user_equip.rare = item_data.rare;
			user_equip.level = item_data.level;

			if(user_equip.kind_ != MemoriaKind.Other) {
				if (l_kind_id == (int)ItemKind.Costume) {
					detail_window_ = GameSystem.instance.pool_system.Spawn("Menu",
						costume_detail_prefab_, Vector3.zero,
						Quaternion.identity, GameObject.Find ("UICenter").transform);
				} else if (l_kind_id == (int)ItemKind.Weapon) {
					detail_window_ = GameSystem.instance.pool_system.Spawn("Menu",
						weapon_detail_prefab_, Vector3.zero,
						Quaternion.identity, GameObject.Find ("UICenter").transform);
				}

				detail_window_.localPosition = Vector3.zero;
				detail_window_.localScale = Vector3.one;
				
				if (l_kind_id == (int)ItemKind.Costume) {
					CostumeWindowManager t = detail_window_.GetComponent<CostumeWindowManager> ();
					t.SetCallBack (EndWindow);
					// Start is called directly, ahead of SetWindowData, on the freshly spawned
					// window.
					t.Start ();
					t.SetWindowData (user_equip);
				} else if (l_kind_id == (int)ItemKind.Weapon) {
					WeaponWindowManager t = detail_window_.GetComponent<WeaponWindowManager> ();
					t.SetCallBack (EndWindow);
					t.Start ();
					t.SetWindowData (user_equip);
				}
				// Blocks further taps until the window's EndWindow callback clears this flag.
				push_icon_ = true;
			}
			break;

		// These kinds open no window and only log a warning.
		case (int)ItemKind.Costume_Ability:
		case (int)ItemKind.Weapon_Ability:
		case (int)ItemKind.Item:
		default:
			Debug.LogWarning("MenuGachaResult InvalidItemType " + l_id);
			break;
		}
		
	}

	public void EndWindow()
	{
		push_icon_ = false;
		GameSystem.instance.pool_system.Despawn ("Menu", detail_window_, 0.0f);
		detail_window_ = null;
	}

	/// <summary>
	/// Pushs the full.
	/// </summary>
	private void PushFull()
	{
		// Skips the current capsule's animation and sets quick_flag_, which NewEffectStart uses to
		// skip the effect for non-still items.
		if (now_gacha_capsule_ != null) {
			now_gacha_capsule_.Skip ();
		}

		quick_flag_ = true;

		transform.localScale = Vector3.one;

		collider_whole_.enabled = false;
	}

	/// <summary>
	/// Sets the button active.
	/// </summary>
	/// <param name="in_on">If set to <c>true</c> in_on.</param>
	private void SetButtonActive(bool in_on)
	{
		ok_button_.SetActive (in_on);
		retry_button_.SetActive (in_on);
	}
}
