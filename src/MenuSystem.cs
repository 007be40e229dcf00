/*
 * Keeps menu-wide state that screens read and write as they hand off to each other: launcher,
 * package, banner and demo lists, the member, profile and follow data being viewed, episode
 * navigation flags, party lists and the pause time. Most of it is plain public fields, and only
 * launcher_info's setter does more than assign. IsAreaOut is a separate layout helper that tests
 * whether a scrolled panel has moved past a top and a bottom plate.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MenuSystem : MonoBehaviour {

	/* アップデートチェック関連 */
	[SerializeField]
	List<WebClient.Struct.LauncherInfo> launcher_info_ = new List<WebClient.Struct.LauncherInfo>();		// パッケージ基本情報

	List<WebClient.Struct.PackageInfo>	package_info_	= new List<WebClient.Struct.PackageInfo>();		// パッケージ情報

	List<WebClient.Struct.BannerInfo>	banner_info_	= new List<WebClient.Struct.BannerInfo>();			// バナー情報

	List<WebClient.Struct.DemoData>		demo_list_		= new List<WebClient.Struct.DemoData>();			// デモ情報
	
	
	
	public SaleKind         select_shop_kind_;								// 購入した店カテゴリー

	public WebClient.Struct.CharacterListData                               // キャラリスト画面から参照するデータ
						SelectedMemberData;	

	public int				MemberGroupIndex;								// MemberGroupの番号

	public bool             isProfileBack;

	public WebClient.Struct.CharacterData                                   // プロフィール画面から参照するデータ
						SelectedProfileData;
	

	public List<FollowAPI.FollowCommonData>	 follow_list;                   // フォローのユーザデータ

	public int                follow_num_;                                  // フォロー数

	public bool              is_edit_avatar;                                // デフォルトアバターか選択アバター

	public int               edit_chara;                                    //選択中キャラ

	public bool				is_menu_episode_;								//メニュー画面からの遷移か

	public bool				is_event_episode_;								//イベントストーリー画面からかどうか

	public int				home_event_play_id_;							//イベントプレイ中の最後のステージ

	public List<int>        introduce_character_id_list;					// 図鑑リスト用リスト

	public int              introduce_character_id;							// 図鑑用

	// 連想するパーティの保存クラスリスト
	public List<List<PartyMemoriaId>>                              party_data_list_ = new List<List<PartyMemoriaId>>(3);

	public float            user_data_recieved_time_;                       //ユーザデータを取得した日時
	
	public string                       EpisodeBackSceneName = "Menu_Profile";
	
	public string back_scene_ = string.Empty;

	public string follow_id_ = string.Empty;

	public int display_time_ = 2592000;
	
	/// <summary>
	/// Set to the current time when the component is created, then replaced through pause_time.
	/// </summary>
	DateTime pause_time_ = System.DateTime.Now;


	//命石生成リスト
	public List<PieceRecipeData> piece_list_ = new List<PieceRecipeData>();
	
	public DateTime pause_time {
		get {
			return pause_time_;
		}
		set {
			pause_time_ = value;
		}
	}
	/// <summary>
	/// The setter copies the given items into the existing list instead of keeping the caller's
	/// list, so earlier references to launcher_info stay current; the other three list setters
	/// replace the reference instead.
	/// </summary>
	public List<WebClient.Struct.LauncherInfo> launcher_info {
		get {
			return launcher_info_;
		}
		set {
			launcher_info_.Clear();
			foreach (var info in value) {
				launcher_info_.Add(info);
			}
		}
	}
	public List<WebClient.Struct.PackageInfo> package_info {
		get {
			return package_info_;
		}
		set {
			package_info_ = value;
		}
	}

	public List<WebClient.Struct.BannerInfo> banner_info {
		get {
			return banner_info_;
		}
		set {
			banner_info_ = value;
		}
	}

	public List<WebClient.Struct.DemoData> demo_list {
		get {
			return demo_list_;
		}
		set {
			demo_list_ = value;
		}
	}
	
	/// <summary>
	/// フレームアウトしているかのチェック
	/// </summary>
	public bool[] IsAreaOut(UIPanel panel,Vector2 panel_offset, Transform base_position,Transform top_plate, Transform bottom_plate) {
		// Element 0 answers for the top plate and element 1 for the bottom plate; when both plates
		// are null both are false.
		bool[] ret = new bool[2];

		if(top_plate == null && bottom_plate == null){

			ret[0] = false;
			ret[1] = false;
			return ret;
		}
		var panel_y = panel.transform.localPosition.y + panel_offset.y;
		var w = panel.baseClipRegion.w;
		// h is the height of the top plate's widget bounds, so Top is the plate's y minus h.
		// Example: plate y 100, h 40 gives Top 60; with base y 0 and panel_y 80, |60 - 0| - 80 =
		// -20 is <= 0, so ret[0] is true.
		var h = NGUIMath.CalculateRelativeWidgetBounds(top_plate).size.y;
		var TPY = top_plate.transform.localPosition.y;	
		var Top = top_plate.transform.localPosition.y - h;

		var Bot = bottom_plate.transform.localPosition.y;

		if (Math.Abs(Top - base_position.transform.localPosition.y) - panel_y <= 0) {
			ret[0] = true;
		}else {
			ret[0] = false;
		}

		// w is the clip region's w component. Example: Bot -500, TPY 100, w 300, panel_y 50 gives
		// 500 - 100 - 300 - 50 = 50, which is >= 0, so ret[1] is true.
		if (Math.Abs(Bot) - Math.Abs(TPY) - w-panel_y >=0) {
			ret[1] = true;
		}else {
			ret[1] = false;
		}

		return ret;
	}
	}
