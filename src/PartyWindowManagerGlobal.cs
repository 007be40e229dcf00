/*
 * Runs the party-formation menu: four pooled slot windows show one party, and a picker or a friend
 * list fills each slot with a costume and weapon pair. Party contents live in party_data_list_ as
 * lists of instance-id pairs; SetPartyId copies the window contents into the selected party before
 * any check, swap or send, and SetPartyData draws a party back into the windows. Starting runs
 * PushStartButton's checks, then SetQuestPartyData, then a set-party request whose on_end calls
 * StartQuest; StartQuest runs Coroutine, which fades out and sends the start request, and that
 * request's end_api_ calls EndApi to switch scene. Back, shop and arena-defense paths also go
 * through Coroutine, and the battle type and the arena defense_team flag choose the branch at each
 * step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using WebClient.API.quest;
using WebClient.API.arena;

public partial class PartyWindowManager : MenuPrefabBase {

	//////////////////////////////////////////////////メンバ変数//////////////////////////////////////////////////


	IEnumerator Enumerator_;

	/// <summary>
	/// Cached from the data system in Start; read by the arena branch of Coroutine and by the arena
	/// detail methods.
	/// </summary>
	private ArenaSystem arena_system_; //アリーナシステム

	[SerializeField] private Transform detail_new_prefab_ = null;
	/// <summary>
	/// Set by OpenPartyDetail and kept until PushArenaEnd despawns the window and sets this back to
	/// null.
	/// </summary>
	private ArenaPvpNewDetailWindow arena_window_ = null;

	/// <summary>
	/// Index into party_data_list_ of the party drawn in the windows. SetPartyData sets it as its
	/// last step; only PushPartyTab passes an index other than the current one.
	/// </summary>
	private int select_party_ = 0;
	/// <summary>
	/// Set in Start; used by PushMissionButton and MissionWindowCallBack to spawn and despawn the
	/// drop list.
	/// </summary>
	private PoolSystem pool_;

	/// <summary>
	/// Index into character_window_ of the slot being edited. The pickers set it when they open,
	/// and SelectUnit, FollowCallBack and ChangeEquipMemoria read it when a choice comes back.
	/// </summary>
	private int select_window_id_;// 選択ウィンドウ番号

	[SerializeField] private UILabel start_button_text_ = null; //ボタンラベル

	[SerializeField] private Transform character_window_prefab_ = null;  //キャラクターウィンドウ
	[SerializeField] private Transform follow_window_prefab_   = null;  //フレンドウィンドウ

	/// <summary>
	/// Filled in Start with four windows, so the list index, the window id and the slot position
	/// are the same number: 0 is the leader and 3 is the friend slot in normal battles.
	/// </summary>
	private List<MenuPartyCharacterWindow> character_window_ = new List<MenuPartyCharacterWindow>();  //キャラクターウィンドウリスト

	[SerializeField] private Transform select_popup_prefab_     = null; //案内スポットPrefab
	[SerializeField] private Transform mission_button_    = null; //メインボタン
	[SerializeField] private Transform arena_button_      = null; //アリーナボタン
	/// <summary>
	/// Spawned once by InitSelectPopup and reused for every pick; using_item_ is rebuilt by
	/// SetUsingItem before each open.
	/// </summary>
	private MenuIconWindow select_popup_ = null; //案内スポット

	[SerializeField] private UILabel avatar_text_  = null;
    /// <summary>
    /// Replaced in InitFollowPopup by the spawned window's component; its callbacks are set again
    /// each time OpenFollowWindow runs.
    /// </summary>
    public  MenuPartyFollowWindow follow_window_;    // フレンドウィンドウ

	/// <summary>
	/// Slot i is placed at x = leader_character_pos_.x + i * leader_character_space_, so with x
	/// -300 and space 200 the four windows sit at -300, -100, 100 and 300.
	/// </summary>
	[SerializeField] private float leader_character_space_ = 0.0f;  //リーダーからフレンドまでの距離
	[SerializeField] private Vector2 leader_character_pos_ = new Vector2(); //リーダー位置

	/// <summary>
	/// Scene name that EndApi passes to setScene; Coroutine stores its message here before the
	/// request goes out.
	/// </summary>
	private string next_ = string.Empty;

	[SerializeField] private Transform drop_window_prefab_ = null;  //ドロップ一覧prefab
	private Transform drop_window_ = null;
	

	private GameSystem game_system_;

	[SerializeField] private CostButton cost_button_;
	[SerializeField] private GameObject start_button_;

	/// <summary>
	/// Reset in PushStartButton, increased in EndApi and only logged in SetParty.
	/// </summary>
	private int party_count_ = 0;

	/// <summary>
	/// Taken from state_control_ as the last step of Start; the picker methods use its
	/// back_button_, so they need Start to have finished.
	/// </summary>
	private PartyMain main_;// メインセンサー


    /* API */
    private startSpeedrunAPI    startSpeedrunAPI_       = new startSpeedrunAPI();       // スピードラン開始
    private questStartAPI       questStartAPI_          = new questStartAPI();          // クエスト開始
    private setPartyAPI         setPartyAPI_            = new setPartyAPI();            // メモリア編成
    private setSpeedRunPartyAPI setSpeedRunPartyAPI_    = new setSpeedRunPartyAPI();    // スピードランメモリア編成
    private arenaSetAttackPartyAPI setAttackPartyAPI_   = new arenaSetAttackPartyAPI(); // バトル
    private arenaSetDefensePartyAPI setDefensePartyAPI_ = new arenaSetDefensePartyAPI();// アリーナのパーティ編成
    private startArenaAPI startArenaAPI_                = new startArenaAPI();          // アリーナのスタート
    private startBossBattleAPI startBossBattleAPI_      = new startBossBattleAPI();     // ボスバトルのスタート
    private arenaGetRivalInfoAPI rival_list_API_        = new arenaGetRivalInfoAPI();   // アリーナ対戦相手一覧取得


	[SerializeField] private List<MenuSelectPartyTabButton> party_tab_ = new List<MenuSelectPartyTabButton>(); //スピードランパーティ切替タブ
	/// <summary>
	/// One entry per slot window, added in window order in Start. SetPartyId and PushPartyButton
	/// read the slot contents from here.
	/// </summary>
	[SerializeField] private List<PartyMemoriaData> party_memoria_data_ = new List<PartyMemoriaData>(); //パーティメモリアデータリスト

	/// <summary>
	/// Start replaces this with menu_system.party_data_list_, so edits go to the shared list, and
	/// EndApi's Clear empties that shared list too. The outer index is the party and the inner
	/// index is the slot 0 to 3. The speed-run request reads [0..2][0..3], so it needs three
	/// parties of at least four entries each.
	/// </summary>
	[SerializeField] private List<List<PartyMemoriaId>> party_data_list_ = new List<List<PartyMemoriaId>>(3); //現在のパーティリスト

	/// <summary>
	/// Item picked in SelectUnit that already sits in some slot; ChangeEquipMemoria reads it when
	/// the swap popup is confirmed.
	/// </summary>
	private UserEquipParam change_equip_param_ = null; //入れ替え判定用

	//////////////////////////////////////////////////パブリック・共通メソッド//////////////////////////////////////////////////

	//アバター変更ボタン
	public void PushAvatarButton()
	{
		//SE追加
		game_system_.sound_ctrl.PlaySE("se_co_0002");

		//アバター有効切り替え
		if(	 GameSystem.instance.data_system.user_param.avatar_enable == false)
		{
			// The global avatar flag flips before the windows are refreshed, so the label and the
			// flag change even if the loop below returns early.
			GameSystem.instance.data_system.user_param.avatar_enable = true;
			avatar_text_.text = game_system_.text_manager.GetTextData("party_avatar_button_on").text;
		}
		else
		{
			GameSystem.instance.data_system.user_param.avatar_enable = false;
			avatar_text_.text = game_system_.text_manager.GetTextData("party_avatar_button_off").text;

		}
		// Redraws each window's model. It stops at the first window still loading, so any windows
		// before it have already been redrawn and the ones after it are not.
		foreach(MenuPartyCharacterWindow in_chara in character_window_)
		{
			if(in_chara.is_wait == true)
			{
				//ボタン連打防止
				Debug.Log("PushAutoButton");
				return;
			}
			in_chara.SetModel();
		}

	}


	//自動編成ボタン
	public void PushAutoButton()
	{
		// Does nothing while any slot window is still loading.
		foreach(MenuPartyCharacterWindow in_chara in character_window_)
		{
			if(in_chara.is_wait == true)
			{
				//ボタン連打防止
				Debug.Log("PushAutoButton");
				return;
			}
		}

        //全キャラクタークリア
        AllCharacterClear();

		//自動編成
		UserParam user_param = GameSystem.instance.data_system.user_param;
		// Counts slots across every party filled in this call, so it picks the weapon by position
		// in the sorted list: in speed run, party 1 slot 0 has count 4 and takes the
		// fifth-strongest weapon.
		int count = 0;

		//ソートして表示
		MenuMemoriaSort memoria_sort = new MenuMemoriaSort();
		List<UserEquipParam> sort_weapon = new List<UserEquipParam>();
		List<UserEquipParam> sort_costume = new List<UserEquipParam>();
		// Weapons are ranked by attack and costumes by HP, and both lists are copied so the sorted
		// order stays fixed during the fill.
		sort_weapon = new List<UserEquipParam>(memoria_sort.RunSort(user_param.weapon_list, SortType.Atk));
		sort_costume = new List<UserEquipParam>(memoria_sort.RunSort(user_param.costume_list, SortType.HP));
		// Shared by every party in the loop, so a character is placed at most once across all
		// parties.
		List<int> assignedCharacters = new List<int>();

		// Outside speed run the loop ends after the first party (see the break below), so only
		// party_data_list_[0] is refilled.
		foreach (var characters in party_data_list_)
		{
			characters.Clear();
			//キャラクター数かリストの最大数を超えていれば４万すにする
			int max_count = sort_costume.Count;
			if (max_count > 4)
				max_count = 4;
			for (int i = 0; i < max_count; ++i)
			{
				PartyMemoriaId partymemoria = new PartyMemoriaId();

				partymemoria.weapon_ = 0;
				// A weapon is taken whenever one is left at this position, even if no costume ends
				// up in the slot.
				if (sort_weapon.Count > count)
				{
					partymemoria.weapon_ = sort_weapon[count].instance_id;
				}

				// The costume is not taken by position. Each slot scans the whole HP-sorted list
				// from the top and takes the first costume whose character is not already
				// assigned.
				if (sort_costume.Count > count)
				{
					{
						partymemoria.costume_ = 0;
						bool isOverlap = false;
						foreach (var costume in sort_costume)
						{
							// Each costume id is turned into its character id through the costume
							// dictionary, and that character id is what the uniqueness rule
							// checks.
							int ch_id = game_system_.data_system.dictionary_data_system.GetCostumeDictionary(costume.id).character_id_;
							foreach (var id in assignedCharacters)
							{
								if (id == ch_id)
								{
									// The flag stays set for the rest of this costume's check and
									// is cleared at the bottom of the loop before the next
									// candidate.
									isOverlap = true;
								}
							}

							if (!isOverlap)
							{
								partymemoria.costume_ = costume.instance_id;
								// The chosen costume and this slot's weapon are also written onto
								// the user's matching character entry, so character_param reflects
								// the auto party straight away.
								foreach (var char2 in GameSystem.instance.data_system.user_param.character_param)
								{
									if (char2.character_id == ch_id)
									{
										char2.instance_costume_id = costume.instance_id;
										char2.instance_weapon_id = partymemoria.weapon_;
										break;
									}
								}

								assignedCharacters.Add(ch_id);
								break;
							}

							isOverlap = false;
						}
					}
				}
				else
				{
					// Once count passes the number of costumes, the slot gets an empty pair and
					// nothing is written to character_param.
					partymemoria.weapon_ = 0;
					partymemoria.costume_ = 0;
				}
				characters.Add(partymemoria);
				count++;
			}
			// Only speed run fills all parties; any other battle type stops after the first.
			if (game_system_.data_system.battle_data_system.battle_type != BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
			{
				break;
			}
		}

		// Pads every party to four entries, so the fixed four-slot reads in SetParty and
		// SetPartyData can index every slot.
		foreach (var memoria_id_list in party_data_list_)
		{
			for (int i = memoria_id_list.Count; i < 4; ++i)
			{
				PartyMemoriaId memoria_id = new PartyMemoriaId();

				memoria_id.weapon_ = 0;
				memoria_id.costume_ = 0;
				memoria_id_list.Add(memoria_id);
			}
		}
		

		// Draws the selected party only after every party is rebuilt, so the windows read a
		// finished list.
		SetPartyData(select_party_);//全キャラクターのセット処理が終了してから一括で処理する

	}


	//開始ボタン
	public void PushStartButton()
	{
		//メモリアチェック
		party_count_ = 0;
		// Copies the current window contents into the selected party so the checks below see what
		// is on screen.
		SetPartyId();

		//セットされていなければ返す
		if (IsSetting() == false)
		{
			Debug.Log("NotSetting");
			PopupParam param = new PopupParam();

			//ダイアログ生成
			param.header_text_key_ = "error";
			param.popup_text_key_  = "party_not_setting";
			param.popup_mode_ = PopupMode.Normal;
			param.ok_call_back_ = PushPopupButton;
			game_system_.popup_system.param_ = param;
			game_system_.popup_system.OpenWindow();
			return;
		}


		//被っている場合
		if (IsOverlapCostume() == true)
		{
			Debug.Log("Overlap");
			PopupParam param = new PopupParam();

			//ダイアログ生成
			param.header_text_key_ = "error";
			param.popup_text_key_  = "party_overlap";
			param.popup_mode_ = PopupMode.Normal;
			param.ok_call_back_ = PushPopupButton;
			game_system_.popup_system.param_ = param;
			game_system_.popup_system.OpenWindow();
			return;
		}

		//アクセサリー所持数オーバーの場合
		if (GameSystem.instance.data_system.user_param.max_weapon < GameSystem.instance.data_system.user_param.weapon_list.Count)
		{
			PopupParam param = new PopupParam();

			//ダイアログ生成
			param.header_text_key_ = "error";
			param.popup_text_key_  = "gacha_weapon_max";
			param.popup_mode_ = PopupMode.Normal;
			param.ok_call_back_ = PushPopupButton;
			game_system_.popup_system.param_ = param;
			game_system_.popup_system.OpenWindow();
			return;
		}


		//メモリア所持数オーバーの場合
		if (GameSystem.instance.data_system.user_param.max_costume < GameSystem.instance.data_system.user_param.costume_list.Count)
		{
			PopupParam param = new PopupParam();

			//ダイアログ生成
			param.header_text_key_ = "error";
			param.popup_text_key_  = "gacha_costume_max";
			param.popup_mode_ = PopupMode.Normal;
			param.ok_call_back_ = PushPopupButton;
			game_system_.popup_system.param_ = param;
			game_system_.popup_system.OpenWindow();
			return;
		}

		//スタミナ以下だった場合、ダイアログを出す
		int user_stamina = game_system_.data_system.user_param.stamina;

		//スタミナ切れ
		if (game_system_.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.NORMAL)
		{
			// The mission kind comes from a digit of the id; see CheckMainMission and
			// CheckEventMission.
			int mission_id = game_system_.data_system.quest_data_system.mission_id;

			if (CheckMainMission(mission_id))
			{
			    if (game_system_.data_system.dictionary_data_system.GetSectionDataDictionary(mission_id).stamina > user_stamina)
			    {
			    	PopupParam param = new PopupParam();
			    	param.header_text_key_ = "error";
			    	param.popup_text_key_ = "not_stamina";
			    	param.popup_mode_ = PopupMode.Select;
			    	param.ok_call_back_ = PushShop;
			    	param.no_call_back_ = PushPopupButton;
			    	game_system_.popup_system.param_ = param;
			    	game_system_.popup_system.OpenWindow();
			    	return;
			    }
			}
			else if (CheckEventMission(mission_id))
			{
				if (game_system_.data_system.mission_system.GetEventSectionDataDictionary(mission_id).stamina > user_stamina)
				{
					PopupParam param = new PopupParam();
					param.header_text_key_ = "error";
					param.popup_text_key_ = "not_stamina";
					param.popup_mode_ = PopupMode.Select;
					param.ok_call_back_ = PushShop;
					param.no_call_back_ = PushPopupButton;
					game_system_.popup_system.param_ = param;
					game_system_.popup_system.OpenWindow();
					return;
				}
			}
			else
			{
				if (game_system_.data_system.mission_system.GetAdventSectionDataDictionary(mission_id).stamina > user_stamina)
				{
					PopupParam param = new PopupParam();
					param.header_text_key_ = "error";
					param.popup_text_key_ = "not_stamina";
					param.popup_mode_ = PopupMode.Select;
					param.ok_call_back_ = PushShop;
					param.no_call_back_ = PushPopupButton;
					game_system_.popup_system.param_ = param;
					game_system_.popup_system.OpenWindow();
					return;
				}
			}
		}

		// スピードラン
		if (game_system_.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
		{
			// 突破でなければ
			if (GameSystem.instance.data_system.speedrun_system.flee_flag == 0)
			{
				// 攻略スタミナがなければ
				if (GameSystem.instance.data_system.speedrun_system.area_data_list[GameSystem.instance.data_system.speedrun_system.select_area_data].stamina > user_stamina) {
					PopupParam param = new PopupParam();
					param.header_text_key_ = "error";
					param.popup_text_key_ = "not_stamina";
					param.popup_mode_ = PopupMode.Select;
					param.ok_call_back_ = PushShop;
					param.no_call_back_ = PushPopupButton;
					game_system_.popup_system.param_ = param;
					game_system_.popup_system.OpenWindow();
					return;
				}
			}
		}

		// アリーナ
		else if (game_system_.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
		{
			// Only the attacking side spends arena points; setting a defense team needs none, and
			// zero or fewer points is refused.
			if (GameSystem.instance.data_system.arena_system.defense_team == false)
			{
				if (GameSystem.instance.data_system.user_param.arena_point <= 0)
				{
					PopupParam param = new PopupParam();
					param.header_text_key_ = "error";
					param.popup_text_key_ = "not_stamina";
					param.popup_mode_ = PopupMode.Select;
					param.ok_call_back_ = PushShop;
					param.no_call_back_ = PushPopupButton;
					game_system_.popup_system.param_ = param;
					game_system_.popup_system.OpenWindow();
					return;
				}
			}
		}


		//リーダーがメモリアでないパーティをチェック
		int count_0 = 0;
		foreach (var characters in party_data_list_)
		{
			if (characters.Count == 0) // 不正なデータ
				continue;
			// ①リーダーのキャラIDを取得
			if (characters[0].costume_ != 0)
			{
				count_0++;
			}
		}
		if (count_0 == 0)
		{
			Debug.Log("party_not_leader");
			PopupParam param = new PopupParam();

			//ダイアログ生成
			param.header_text_key_ = "error";
			param.popup_text_key_  = "party_not_leader";
			param.popup_mode_ = PopupMode.Normal;
			param.ok_call_back_ = PushPopupButton;
			game_system_.popup_system.param_ = param;
			game_system_.popup_system.OpenWindow();
			return;
		}

		// Buttons go off before the requests so nothing else can be pushed while they run.
		game_system_.button_system.state = ButtonState.Off;

		//SE追加
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");

		// Builds user_param.party_data and the character loadouts before the requests that lead to
		// the battle scene.
		SetQuestPartyData();

		// Defense setup skips the set-party step: Coroutine sends the defense party and EndApi
		// returns to the arena menu with no battle.
		if (game_system_.data_system.arena_system.defense_team == true)
		{
			Enumerator_ = Coroutine("Menu_Arena", true);
			StartCoroutine(Enumerator_);
		}
        else if (game_system_.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.NORMAL)
        {
            // The set-party request's on_end calls StartQuest, which runs the scene change.
            SetParty();
        }
        else if (game_system_.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
        {
			SetParty();
        }
        else if (game_system_.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
        {
            // The arena attack party is sent first; its on_end calls StartQuest, which loads the
            // arena battle.
            SetArenaAttackParty();
		}
	}
	// ショップへ移動
	private void PushShop() {
		// The shop move starts only after the popup has closed.
		game_system_.popup_system.Close(GoToShop);
	}
	void GoToShop() {
		game_system_.button_system.state = ButtonState.Off;
		// Passing false makes Coroutine fade out and call EndApi with "Menu_Shop", with no
		// request.
		Enumerator_ = Coroutine("Menu_Shop", false);
		StartCoroutine(Enumerator_);
	}

	// 通信エラーの汎用処理
	public void OpenErrorPopup(WebClient.API.ErrorClass in_error) {
		PopupParam param = new PopupParam();

       	//ダイアログ生成
        param.header_text_key_ = "error";
        param.popup_fixed_text_ = in_error.message;
        param.ok_call_back_ = PushErrorButton;
    	game_system_.popup_system.param_ = param;
   		game_system_.popup_system.OpenWindow();
	}

	//クエスト開始
	public void StartQuest()
	{
		// Guards against a second start while a scene change is already running.
		if (Enumerator_ == null)
		{
            // Set for every battle type, not only speed run.
            GameSystem.instance.data_system.speedrun_system.is_first_floor = true;
			var battle_system = game_system_.data_system.battle_data_system;
			switch (battle_system.battle_type)
			{
				case BattleDataSystem.BATTLE_TYPE.NORMAL: //通常
					Enumerator_ = Coroutine("Quest", true);
					break;
				case BattleDataSystem.BATTLE_TYPE.ARENA: //アリーナ
					Enumerator_ = Coroutine("ArenaLoad", true);
					break;
				case BattleDataSystem.BATTLE_TYPE.SPEED_RUN: //スピードラン
					Enumerator_ = Coroutine("Menu_Speedrun_Strategy", true);
					break;
			}
			// A battle type other than these three leaves Enumerator_ as it was.
			StartCoroutine(Enumerator_);
		}
	}

	/// <summary>
	/// Checks the third decimal digit of the id: 101005 gives "1" and is main, while 102003 gives
	/// "2" and is not. Ids shorter than three characters make Substring throw.
	/// </summary>
	private bool CheckMainMission(int id)
	{
		int area_char = int.Parse(id.ToString().Substring(2, 1));

		switch (area_char)
		{
			case 1: //メインクエスト
			case 5: //ラストダンジョン
			case 6: //カルデ
				return true;
			default:
				return false;
		}
	}

	/// <summary>
	/// Uses the same third-digit rule as CheckMainMission; only 2 counts as an event.
	/// </summary>
	private bool CheckEventMission(int id)
	{
		int area_char = int.Parse(id.ToString().Substring(2, 1));

		if (area_char == 2)
			return true;
		else
			return false;
	}

	//パーティ編成でキャラクター被りの処理
	public bool IsOverlapCostume()
	{
        // Holds the character ids seen so far, and the first repeat returns true.
        List<int> assinged = new List<int>();
        DictionaryDataSystem dictionary_data_system = game_system_.data_system.dictionary_data_system;
        // Outside speed run the windows are read directly. Empty slots and the friend slot are
        // skipped, so a friend may share a character with the user's own members.
        if (game_system_.data_system.battle_data_system.battle_type != BattleDataSystem.BATTLE_TYPE.SPEED_RUN) {
			foreach(MenuPartyCharacterWindow in_chara in character_window_)
			{
                if (in_chara.memoria_.costume_.id == 0)
                    continue;
                if(in_chara.memoria_.set_friend_) continue;

                int chara_id = dictionary_data_system.GetCostumeDictionary(in_chara.memoria_.costume_.id).character_id_;

                if (!assinged.Contains(chara_id)) {
					assinged.Add(chara_id);
                } else {
                    return true;
                }
			}
        } else { // スピードラン

            // In speed run every slot of every party is checked, so a character may be used only
            // once across all three parties. Slot ids are instance ids and go through
            // get_costume_instance_data to reach the costume id.
            UserParam user_param = game_system_.data_system.user_param;
            foreach (var characters in party_data_list_) {
                foreach (var in_chara in characters) {
                    if (in_chara.costume_ == 0)
                        continue;

                    int instance_costume_id = user_param.get_costume_instance_data(in_chara.costume_).id;
                    int chara_id = game_system_.data_system.dictionary_data_system.GetCostumeDictionary(instance_costume_id).character_id_;

                    if (!assinged.Contains(chara_id))
                        assinged.Add(chara_id);
                    else
                        return true;
                }
            }
        }

		return false;
	}

    //終了処理
    void EndApi() {
        //必要な処理を追加
        GameSystem.instance.button_system.back_key.Pop();

        // Pops the back handler that Start pushed, clears the defense flag, moves to next_ and
        // returns every pooled Menu and Character object.
        party_count_ ++;
        game_system_.data_system.arena_system.defense_team = false;
        game_system_.scene_ctrl.setScene(next_);
        // This is the menu system's shared list, so the saved parties are emptied as the scene
        // changes.
        party_data_list_.Clear();
		game_system_.pool_system.DespawnAll("Menu");
		game_system_.pool_system.DespawnAll("Character");
    }


	////////////////////////////////////////////////プライベートメソッド//////////////////////////////////////////////////
	

	//共通コルーチン
	IEnumerator Coroutine(string message, bool is_api)
	{
		// Fades to black and waits one frame at a time until the fade reports it has ended.
		Fade.instance.fade_out(Color.black, 0);

		while (true)
		{
			if (Fade.instance.is_end)
				break;

			yield return null;
		}

		//通信
		if (is_api == true)
		{
			// Stored before the request is sent, because EndApi reads it when end_api_ fires.
			next_ = message;

			// The defense flag is checked before the battle type, so arena defense setup always
			// takes this branch.
			if (game_system_.data_system.arena_system.defense_team == true)
			{
				//アリーナの防御
				SetArenaDefenseParty();
			}
			else if (game_system_.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.NORMAL)
			{
                //クエスト
                UserParam user_param = game_system_.data_system.user_param;
                QuestDataSystem quest_data_system = game_system_.data_system.quest_data_system;
                string session_id = user_param.session_id;
                int mission_id = quest_data_system.mission_id;
                int party = quest_data_system.party;
                // ユーザーID指定タイプにする
                string friend_data = string.Empty;
                // The friend's id is sent only when slot 3 holds a friend; otherwise an empty
                // string is sent.
                if (true == character_window_[3].memoria_.set_friend_) 
                {
                    friend_data = game_system_.data_system.menu_system.follow_id_;
                }

                questStartAPI_.Request(session_id, mission_id, party, friend_data, 1);
				questStartAPI_.end_api_ = EndApi;
				questStartAPI_.on_failed += OpenErrorPopup;
			}
			else if (game_system_.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
			{
                UserParam user_param = game_system_.data_system.user_param;
                QuestDataSystem quest_data_system = game_system_.data_system.quest_data_system;
                string session_id = user_param.session_id;
                int mission_id = quest_data_system.mission_id;
				UnityEngine.Debug.Log("startSpeedrunAPI_---------------------------------");
				startSpeedrunAPI_.Request(session_id, mission_id);
				startSpeedrunAPI_.end_api_ = EndApi;
				startSpeedrunAPI_.on_failed += OpenErrorPopup;
			}
            else if (game_system_.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA)
			{
				UserParam user_param = game_system_.data_system.user_param;
				string session_id = user_param.session_id;
				// A NORMAL enemy type starts a PvP match against the chosen player; any other type
				// starts a boss battle by boss_battle_id.
				if (arena_system_.Enemy_Type == ArenaSystem.ENEMY_TYPE.NORMAL)
				{
					int opponent_user_id = arena_system_.battle_Player_id;
					//アリーナバトル
					startArenaAPI_.Init(null);
					Debug.Log("startArenaAPI_ ---------------------------------");
					startArenaAPI_.Request(session_id, opponent_user_id);
					startArenaAPI_.end_api_ = EndApi;
				}
				else
				{
					int enemy_id = arena_system_.boss_battle_id;
					startBossBattleAPI_.Request(session_id, enemy_id);
					startBossBattleAPI_.end_api_ = EndApi;
					startBossBattleAPI_.on_failed += OpenErrorPopup;
					Debug.Log("startBossBattleAPI_ ---------------------------------");
				}
			}
		}
		else //ローカル
		{
			// Local move: there is no request, so the scene changes as soon as the fade ends.
			next_ = message;

			EndApi();
		}
	}


	//パーティをセット
	public void SetParty()
	{
		QuestDataSystem quest_data_system = game_system_.data_system.quest_data_system;

		// Speed run sends all twelve slots of the three parties in one request. Other types send
		// the four slots of the selected party.
		if (game_system_.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
		{
            setSpeedRunPartyAPI_.on_end += () =>
            {
                StartQuest();
            };
			Debug.LogWarning("SetParty SPEEDRUN " + party_count_.ToString());
            setSpeedRunPartyAPI_.Request(
                party_data_list_[0][0].costume_, party_data_list_[0][0].weapon_,
                party_data_list_[0][1].costume_, party_data_list_[0][1].weapon_,
                party_data_list_[0][2].costume_, party_data_list_[0][2].weapon_,
                party_data_list_[0][3].costume_, party_data_list_[0][3].weapon_,
                party_data_list_[1][0].costume_, party_data_list_[1][0].weapon_,
                party_data_list_[1][1].costume_, party_data_list_[1][1].weapon_,
                party_data_list_[1][2].costume_, party_data_list_[1][2].weapon_,
                party_data_list_[1][3].costume_, party_data_list_[1][3].weapon_,
                party_data_list_[2][0].costume_, party_data_list_[2][0].weapon_,
                party_data_list_[2][1].costume_, party_data_list_[2][1].weapon_,
                party_data_list_[2][2].costume_, party_data_list_[2][2].weapon_,
                party_data_list_[2][3].costume_, party_data_list_[2][3].weapon_
            );
		}
		else
		{
			setPartyAPI_.on_end += () =>
			{
				StartQuest();
			};
			int mission_id = quest_data_system.mission_id;
			if (CheckMainMission(mission_id) == true)
            {
                // Every main-mission id is sent as 1000; event and advent ids are sent as they
                // are.
                mission_id = 1000;
            }
            setPartyAPI_.Request(mission_id,
                party_data_list_[select_party_][0].costume_, party_data_list_[select_party_][0].weapon_,
                party_data_list_[select_party_][1].costume_, party_data_list_[select_party_][1].weapon_,
                party_data_list_[select_party_][2].costume_, party_data_list_[select_party_][2].weapon_,
                party_data_list_[select_party_][3].costume_, party_data_list_[select_party_][3].weapon_
            );
        }


    }

    //アリーナの攻撃パーティをセット
    public void SetArenaAttackParty()
    {
        // Its completion leads to StartQuest, which loads the arena battle.
        setAttackPartyAPI_.on_end += () =>
            {
                StartQuest();
            };
        setAttackPartyAPI_.Request(
            party_data_list_[select_party_][0].costume_, party_data_list_[select_party_][0].weapon_,
            party_data_list_[select_party_][1].costume_, party_data_list_[select_party_][1].weapon_,
            party_data_list_[select_party_][2].costume_, party_data_list_[select_party_][2].weapon_,
            party_data_list_[select_party_][3].costume_, party_data_list_[select_party_][3].weapon_
        );
    }

    //アリーナの防御パーティをセット
    public void SetArenaDefenseParty()
	{
		//アリーナに防御パーティ
		setDefensePartyAPI_.on_end += () =>
			{
				// Defense setup completes with EndApi directly, with no battle in between.
				EndApi();
			};
        setDefensePartyAPI_.Request(
            party_data_list_[select_party_][0].costume_, party_data_list_[select_party_][0].weapon_,
            party_data_list_[select_party_][1].costume_, party_data_list_[select_party_][1].weapon_,
            party_data_list_[select_party_][2].costume_, party_data_list_[select_party_][2].weapon_,
            party_data_list_[select_party_][3].costume_, party_data_list_[select_party_][3].weapon_
        );
	}

	//キャンセルボタンのコールバック
	public void PushPopupButton()
	{
		// Used as the close handler of the validation popups; it only closes the popup.
		game_system_.popup_system.Close();
	}

	//エラーダイヤログ
	public void PushErrorButton()
	{
		// Clearing the stored coroutine lets StartQuest run again on the next try.
		Enumerator_ = null;
		GameSystem.instance.fade.fade_in(0);
		game_system_.popup_system.Close();
		GameSystem.instance.button_system.state = ButtonState.Normal;
	}

	//バックボタン押された時
	void PushBackButton()
	{
		BattleDataSystem battle_system = game_system_.data_system.battle_data_system;

		// The defense team always returns to the arena menu, whatever the battle type.
		if (game_system_.data_system.arena_system.defense_team == true)
		{
			Enumerator_ = Coroutine("Menu_Arena", false);
		}
		else
		{

			switch (battle_system.battle_type)
			{
				case BattleDataSystem.BATTLE_TYPE.NORMAL: //通常
					Enumerator_ = Coroutine("Menu_Mission", false);
					break;
				case BattleDataSystem.BATTLE_TYPE.ARENA: //アリーナ
					Enumerator_ = Coroutine("Menu_Arena", false);
					break;
				case BattleDataSystem.BATTLE_TYPE.SPEED_RUN: //スピードラン
					Enumerator_ = Coroutine("Menu_Speedrun_Top", false);
					break;
			}
		}

		//戻るボタンの効果音
		game_system_.sound_ctrl.PlaySE("se_co_0003");
		// Coroutine was given false, so it fades and calls EndApi with no request.
		StartCoroutine(Enumerator_);
	}


	public void SetPartyCharacter(UserEquipParam costume, UserEquipParam weapon, int window_id)
	{
		MenuPartyCharacterWindow chara_window = character_window_[window_id];

		// A window holding a friend is not cleared first. FollowCallBack sets set_friend_ to true
		// just before calling this, so a friend pick is written without clearing.
		if (chara_window.memoria_.set_friend_ == false)
		{
			chara_window.PushClear();
		}

        chara_window.SetMemoria(costume, weapon);
    }

    public void SetPartyId()
    {
		// Rebuilds the selected party's list from the slot data in window order, so the list
		// always matches the screen after this call.
		party_data_list_[select_party_].Clear();
        foreach (var memoria in party_memoria_data_)
        {
            PartyMemoriaId memoria_id = new PartyMemoriaId();

            memoria_id.costume_ = memoria.costume_.instance_id;
            memoria_id.weapon_ = memoria.weapon_.instance_id;
			party_data_list_[select_party_].Add(memoria_id);
		}
	}


	//////////////////////////////////////////アイコンウインドウ表示メソッド//////////////////////////////////////////

	//作品選択の表示
	public void OpenIconWindow(MenuPartyCharacterWindow chara_window, SelectWindowMode window_mode)
	{
		// Refreshes the in-use item list so the picker knows which items are already placed in any
		// party.
		SetUsingItem();
		
		select_window_id_ = chara_window.window_id;
		select_popup_.is_select_list_ = false;
		select_popup_.friend_call_back_ = OpemFollowWindow;
		// The friend button shows only on windows in friend mode, which Start sets for slot 3 in
		// normal battles.
		select_popup_.friend_button_.SetActive(chara_window.friend_mode_);

		// While the picker is open, the back button closes it through CancelCallBack.
		main_.back_button_.SetWindow(true, ButtonState.Popup);
        main_.back_button_.call_back_ =  CancelCallBack; 
        select_popup_.back_key_       =  CancelCallBack; 


		select_popup_.Open(false, window_mode, IconWindowType.Normal, false);
	}

	// フレンドウインドウを開く
	public void OpemFollowWindow()
	{
		// Opens the friend list for the slot the picker was editing, then closes the picker.
		OpenFollowWindow(character_window_[select_window_id_]);
		select_popup_.Close();
	}

	//フォロワーの表示
	public void OpenFollowWindow(MenuPartyCharacterWindow chara_window)
	{
        SetUsingItem();
        select_window_id_ = chara_window.window_id;


        // The back button here also routes to CancelCallBack, which closes both windows.
        main_.back_button_.SetWindow(true, ButtonState.Window);
		main_.back_button_.call_back_ = CancelCallBack; 
		follow_window_.call_back_     = FollowCallBack;
		follow_window_.cancel_call_back_ =  FollowCancelCallBack;

		follow_window_.Open();
    }

    // 装備中のアクセサリのセット
    public void SetUsingItem() {

        // Syncs the selected party from the windows first, so its list is current before the scan.
        SetPartyId();

        select_popup_.using_item_.Clear();

        // Every party is scanned, not only the selected one. Each filled costume and weapon is
        // looked up by instance id and added.
        foreach (var characters in party_data_list_) {
            foreach (var memoria_id in characters) {
                // メモリア
                if (memoria_id.costume_ != 0) {
                    var memoria = new UserEquipParam();
                    memoria = game_system_.data_system.user_param.get_costume_instance_data(memoria_id.costume_);
                    select_popup_.using_item_.Add(memoria);
                }

                // アクセサリ
                if (memoria_id.weapon_ != 0) {
                    var accessorry = new UserEquipParam();
                    accessorry = game_system_.data_system.user_param.get_weapon_instance_data(memoria_id.weapon_);
                    select_popup_.using_item_.Add(accessorry);
                }
            }
		}
    }
    

	public void CancelCallBack()
	{
		// Both windows are closed because either one may be open; each close restores the button
		// state through FollowCloseCallBack.
		main_.back_button_.SetWindow(false, ButtonState.Popup);
		select_popup_.Close(FollowCloseCallBack);
		follow_window_.Close(FollowCloseCallBack);
	}

	public void SelectCallBack(List<UserEquipParam> param)
	{
		main_.back_button_.SetWindow(false, ButtonState.Popup);
		select_popup_.Close(FollowCloseCallBack);
		// Only the first picked item is used.
		SelectUnit(param[0]);
	}

	//従者選択からメモリア選択に戻るとき
	public void FollowCancelCallBack()
	{
		follow_window_.Close();
		// Reopens the picker on the same slot in the mode it last used.
		OpenIconWindow(character_window_[select_window_id_], select_popup_.window_mode_);
	}

	public void FollowCallBack(List<UserEquipParam> param)
	{
	    main_.back_button_.SetWindow(false, ButtonState.Popup);
	    follow_window_.Close(FollowCloseCallBack);
	    // The friend flag is set before SetPartyCharacter, which then skips clearing the window.
	    // param[0] is the costume and param[1] the weapon.
	    character_window_[select_window_id_].memoria_.set_friend_ = true;
		SetPartyCharacter(param[0], param[1], select_window_id_);
	}

	public void FollowCloseCallBack()
	{
		game_system_.button_system.state = ButtonState.Normal;
	}

	//メモリア入れ替え
	public void ChangeEquipMemoria()
	{
		// Runs after the swap popup is confirmed. It finds the slot that already holds
		// change_equip_param_, empties it and puts the item in the selected window.
		int party_count = 0;
		foreach (var characters in party_data_list_)
		{
			int window_count = 0;
			foreach (var memoria_id in characters)
			{
				// The selected slot itself is skipped, so the item is only taken from some other
				// slot.
				if (select_window_id_ == window_count && select_party_ == party_count)
				{
					window_count++;
					continue;
				}

				// Only the current slot (i == window_count) can match: the slot holding the item gives
				// it up and it is placed in the selected window.
				for (int i = 0; i < 4; i++)
				{
					if (change_equip_param_.kind_ == MemoriaKind.Weapon) //武器入れ替え
					{
						if(i == window_count && party_data_list_[party_count][i].weapon_ == change_equip_param_.instance_id)
						{
							// Both the iterated entry and the list element at the same index are
							// cleared.
							memoria_id.weapon_ = 0;
							party_data_list_[party_count][i].weapon_ = 0;

							//入れ替え処理終了
							game_system_.popup_system.Close();

							//選択中のパーティなら武器を非表示に
							if (party_count == select_party_)
							{
								// Only the drawn party has windows, so an item taken from another
								// speed-run party changes the list alone.
								character_window_[i].ResetWeapon(true);
							}

							// The selected window shows the moved item, and the next SetPartyId
							// records it in the party list.
							character_window_[select_window_id_].SetWeaponIcon(change_equip_param_, true);
							return;
						}
					}
					else if (change_equip_param_.kind_ == MemoriaKind.Costume) //メモリア入れ替え
					{
						if(i == window_count && party_data_list_[party_count][i].costume_ == change_equip_param_.instance_id)
						{
							memoria_id.costume_ = 0;
							party_data_list_[party_count][i].costume_ = 0;
							
							//入れ替え処理終了
							game_system_.popup_system.Close();

							//選択中のパーティならメモリアを非表示に
							if (party_count == select_party_)
							{
								character_window_[i].ResetCostume();
							}
							character_window_[select_window_id_].SetCostumeIcon(change_equip_param_, true);
							return;
						}
					}
				}

				window_count++;
			}
			party_count++;
		}

		// Reached only when no other slot holds the item.
		Debug.Log("NO!!");
	}

	//送られた情報からパーティ情報を更新
	protected void SelectUnit(UserEquipParam in_data)
	{
		// Runs when the picker returns. It either places the item, or asks to move it when another
		// slot already holds it.
		MenuPartyCharacterWindow chara_window = character_window_[select_window_id_];

		//もしフレンドが入っていたら空枠に変更
		if (chara_window.memoria_.set_friend_ == true)
		{
			// Placing the user's own item in a friend slot drops the friend first.
			chara_window.memoria_.set_friend_ = false;
			chara_window.PushClear();
		}

		//================武器================
		if (in_data.kind_ == MemoriaKind.Weapon)
		{
			UserEquipParam weaponParam = in_data;

			// Syncs the windows into the list so the duplicate scan below sees the current screen.
			SetPartyId();

			//選択中のメモリアと同一のメモリアが選択された時、情報の処理をしない
			if (chara_window.memoria_.weapon_.instance_id == weaponParam.instance_id)
			{
				chara_window.SetWeaponIcon(in_data, true);
				return;
			}

			//全てのパーティのメモリアと今選択されたメモリアの一致確認
			foreach (var characters in party_data_list_)
			{
				foreach (var memoria_id in characters) // 何か一致している
				{
					// Any slot in any party holding the same instance opens the swap popup. OK
					// runs ChangeEquipMemoria and No just closes the popup.
					if (weaponParam.instance_id == memoria_id.weapon_) //選ばれた武器が入ってた場合
					{
						//ボタン無効
						game_system_.sound_ctrl.PlaySE("se_co_0005");
						change_equip_param_ = weaponParam;
						game_system_.button_system.state = ButtonState.All;

						//入れ替えポップアップを出す
						PopupParam param = new PopupParam();
						param.header_text_key_ = "caution";
						param.popup_text_key_ = "party_change_text";
						param.popup_mode_ = PopupMode.Select;
						param.ok_call_back_ = ChangeEquipMemoria;
						param.no_call_back_ = game_system_.popup_system.Close;
						game_system_.popup_system.param_ = param;
						game_system_.popup_system.OpenWindow();
						return;
					}
				}
			}
			//入れ替えを行わないなら武器変更
			chara_window.SetWeaponIcon(in_data, true);

		}
		//================メモリア================
		else if (in_data.kind_ == MemoriaKind.Costume)
		{
			UserEquipParam costumeParam = in_data;

			// The costume branch follows the same steps as the weapon branch, matching on costume
			// instance ids.
			SetPartyId();

			//選択中のメモリアと同一のメモリアが選択された時、情報の処理をしない
			if (chara_window.memoria_.costume_.instance_id == costumeParam.instance_id)
			{
				chara_window.SetCostumeIcon(in_data, true);
				return;
			}

			//全てのパーティのメモリアと今選択されたメモリアの一致確認
			foreach (var characters in party_data_list_)
			{
				foreach (var memoria_id in characters) // 何か一致している
				{
					if (costumeParam.instance_id == memoria_id.costume_) //選ばれたメモリアが入ってた場合
					{
						//ボタン無効
						game_system_.sound_ctrl.PlaySE("se_co_0005");
						change_equip_param_ = costumeParam;
						game_system_.button_system.state = ButtonState.All;

						//入れ替えポップアップを出す
						PopupParam param = new PopupParam();
						param.header_text_key_ = "caution";
						param.popup_text_key_ = "party_change_text";
						param.popup_mode_ = PopupMode.Select;
						param.ok_call_back_ = ChangeEquipMemoria;
						param.no_call_back_ = game_system_.popup_system.Close;
						game_system_.popup_system.param_ = param;
						game_system_.popup_system.OpenWindow();
						return;
					}
				}
			}
			//入れ替えを行わないなら交換
			chara_window.SetCostumeIcon(in_data, true);

		}

		// Also reached after a direct placement in either branch, not only for other item kinds.
		Debug.Log("MemoriaKind.Other");

		return;
	}

	//タブボタンが押された場合
	public void PushPartyTab(int id)
	{
		Debug.Log("PushPartyTab = " + id);

		// Every tab gets the chosen id so it can decide for itself whether it is the active one.
		foreach (var tab in party_tab_)
		{
			tab.SetTabActive(id);
		}
		// select_party_ still names the old party here, so the windows are saved into it before
		// switching. Pressing tab 2 while party 0 is shown saves into list[0], clears the windows,
		// draws list[2] and sets select_party_ to 2.
		SetPartyId();
		
		AllCharacterClear();

		SetPartyData(id);
	}


	//パーティデータをセットして表示
	public void SetPartyData(int id)
	{
		//セットする前に全員分のメモリアとアクセサリをセットしておく
		foreach (var characters in party_data_list_)
		{
			// 4人入ってなかったらはじく
			foreach (var memoria_id in characters)
			{
				// Skips slots missing either part. Complete pairs in every party are written onto
				// the matching character entry.
				if (memoria_id.costume_ == 0 || memoria_id.weapon_ == 0)
					continue;
				int instance_id = GameSystem.instance.data_system.user_param.get_costume_instance_data(memoria_id.costume_).id;
				int character_id = game_system_.data_system.dictionary_data_system.GetCostumeDictionary(instance_id).character_id_;
				foreach (var char2 in GameSystem.instance.data_system.user_param.character_param)
				{
					if (char2.character_id == character_id)
					{
						char2.instance_costume_id = memoria_id.costume_;
                        char2.instance_weapon_id = memoria_id.weapon_;
						break;
					}
				}
			}
        }

		//パーティを表示
		int count = 0;
		// The loop position is the window index, so entry n of the party fills window n. A zero id
		// gives a new empty UserEquipParam instead of a lookup.
		foreach (var memoria_id in party_data_list_[id])
		{
			UserEquipParam costume_param = new UserEquipParam();

			if (memoria_id.costume_ != 0) {
				costume_param = game_system_.data_system.user_param.get_costume_instance_data(memoria_id.costume_);
			}

			UserEquipParam weapon_param = new UserEquipParam();

			if (memoria_id.weapon_ != 0) {
				weapon_param = game_system_.data_system.user_param.get_weapon_instance_data(memoria_id.weapon_);
			} 

            SetPartyCharacter(costume_param, weapon_param, count);
            count++;

        }

        // Set only after the windows are filled, so select_party_ still holds the old value during
        // the SetPartyCharacter calls.
        select_party_ = id;
	}

	//全キャラクターをクリアする
	public void AllCharacterClear()
	{
		foreach (var chara_window in character_window_)
		{
			chara_window.PushClear();
		}
	}


	////////////////////////////////////////////起動時処理////////////////////////////////////////////
	//Start時の処理
	protected void Start()
	{
		// Uses GameSystem.instance directly because game_system_ is not assigned until a few lines
		// later.
		GameSystem.instance.button_system.state = ButtonState.All;

		//ボタンウィンドウ設定
		GameSystem.instance.button_system.back_key.enabled = true;
        // Pushed here and popped in EndApi, so the back key runs PushBackButton while this menu is
        // open.
        GameSystem.instance.button_system.back_key.Push(PushBackButton);

		//参照取得
		game_system_ = GameSystem.instance;

		arena_system_ = GameSystem.instance.data_system.arena_system;
		//フレンド用ID
		game_system_.data_system.menu_system.follow_id_ = string.Empty;

		//所持キャラクターのウィンドウを生成
		pool_ = game_system_.pool_system;

		//スピードランの場合セットするパーティ変更
		game_system_.data_system.user_param.select_party_id = 0;

		// Makes four slot windows. Each gets its index as id, opens the picker when tapped, and
		// adds its slot data to party_memoria_data_ in the same order.
		for (int i = 0; i < 4;++i )
		{
			//生成
			Transform chara = pool_.Spawn("Menu", character_window_prefab_, new Vector3(), new Quaternion(), transform);
			chara.localPosition = new Vector3(leader_character_pos_.x + i * leader_character_space_, leader_character_pos_.y, 0.0f);
			chara.localScale = new Vector3(1.0f, 1.0f, 1.0f);

			MenuPartyCharacterWindow change_window = chara.GetComponent<MenuPartyCharacterWindow>();
			change_window.SetId(i);
			change_window.call_Back_ = OpenIconWindow;
			character_window_.Add(change_window);

			party_memoria_data_.Add(change_window.memoria_);
		}

		//作品選択の生成
		InitSelectPopup();
		//フォロワー選択の生成
		InitFollowPopup();

		//編成確定ボタン等
		start_button_.gameObject.SetActive(false);
		cost_button_.gameObject.SetActive(false);
		mission_button_.gameObject.SetActive(true);
		arena_button_.gameObject.SetActive(false);
		// Outside arena, the cost button shows the stamina the start will cost, using the same
		// section lookup as PushStartButton.
		if (game_system_.data_system.battle_data_system.battle_type != BattleDataSystem.BATTLE_TYPE.ARENA)
		{
			cost_button_.text_localizer.SetText(game_system_.text_manager.GetTextData("party_start_button").text);
			int mission_id = game_system_.data_system.quest_data_system.mission_id;
			int stamina = 0;

			if (game_system_.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.NORMAL)
			{
				if (CheckMainMission(mission_id))
				{
					stamina = game_system_.data_system.dictionary_data_system.GetSectionDataDictionary(mission_id).stamina;
				}
				else if (CheckEventMission(mission_id))
				{
					stamina = game_system_.data_system.mission_system.GetEventSectionDataDictionary(mission_id).stamina;
				}
				else
				{
					stamina = game_system_.data_system.mission_system.GetAdventSectionDataDictionary(mission_id).stamina;
				}
			}
			else if (game_system_.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
			{
				// A flee_flag of 1 shows a cost of 0, matching PushStartButton, which skips the
				// stamina check in that case.
				if (GameSystem.instance.data_system.speedrun_system.flee_flag == 1)
				{
					// 突破ならコスト0
					stamina = 0;
				}
				else
				{
					// 通常
					stamina = GameSystem.instance.data_system.speedrun_system.area_data_list[GameSystem.instance.data_system.speedrun_system.select_area_data].stamina;
				}
			}

			cost_button_.gameObject.SetActive(true);
			cost_button_.Initialize(PushCostButton, CommonCostUI.CostKind.Stamina, stamina);
		}
		else
		{
			mission_button_.gameObject.SetActive(false);
			// An arena attack shows a cost of one battle point; defense setup shows the plain
			// start button instead.
			if (game_system_.data_system.arena_system.defense_team == false)
			{
				arena_button_.gameObject.SetActive(true);
				cost_button_.gameObject.SetActive(true);
				cost_button_.text_localizer.SetText(game_system_.text_manager.GetTextData("party_start_button").text);
				cost_button_.Initialize(PushCostButton, CommonCostUI.CostKind.BattlePoint, 1);
			}
			else
			{
				start_button_.gameObject.SetActive(true);
				start_button_text_.text = game_system_.text_manager.GetTextData("party_start_button_arena").text;
			}
		}

		// Switches to the shared list before the first draw, so the party shown is the one stored
		// in the menu system.
		party_data_list_ = game_system_.data_system.menu_system.party_data_list_;

		//セットしたパーティを表示
		SetPartyData(select_party_);
		


        //スピードランの場合
        if (game_system_.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
        {
			int count = 0;
			foreach (var tab in party_tab_)
			{
				//タブボタンの表示
				tab.gameObject.SetActive(true);
				// Tabs get ids 0, 1, 2 and so on in list order; these ids index party_data_list_
				// in PushPartyTab.
				tab.Init(PushPartyTab, count);
				count++;
			}
        }


        //リーダーは左から１番目
		character_window_[0].leader_mode_ = true;

        //フレンドモードは４番目は１番目
		if(game_system_.data_system.battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.NORMAL)
		{
			// Only normal battles let slot 3 take a friend.
			character_window_[3].friend_mode_ = true;
		}

		//メモリアボタンのテキスト(表示のみ)
		if(GameSystem.instance.data_system.user_param.avatar_enable== false)
		{
			avatar_text_.text = game_system_.text_manager.GetTextData("party_avatar_button_off").text;

		}
		else
		{
			avatar_text_.text = game_system_.text_manager.GetTextData("party_avatar_button_on").text;
			
		}

		//センサー取得
		main_ = state_control_.gameObject.GetComponent<PartyMain>();
	}

	private void PushCostButton(bool flag)
	{
		// The flag from the cost button is ignored; the same checks run as for the plain start
		// button.
		PushStartButton();
	}

	//作品選択の生成
	void InitSelectPopup()
	{
		PoolSystem pool = GameSystem.instance.pool_system;
		Transform select_popup_obj = pool.Spawn("Menu", select_popup_prefab_, Vector3.zero, Quaternion.identity, transform);
		select_popup_obj.localPosition = Vector3.zero;
		select_popup_ = select_popup_obj.GetComponent<MenuIconWindow>();
		select_popup_.Init();
		// Picker results go to SelectCallBack.
		select_popup_.call_back_ = SelectCallBack;

	}

	//フォロワー選択の生成
	void InitFollowPopup()
	{
		PoolSystem pool = GameSystem.instance.pool_system;
		Transform follow_window_obj = pool.Spawn("Menu", follow_window_prefab_, Vector3.zero, Quaternion.identity, transform);
		follow_window_obj.localPosition = Vector3.zero;
		// Only the component is kept here; OpenFollowWindow sets its callbacks on every open.
		follow_window_ = follow_window_obj.GetComponent<MenuPartyFollowWindow>();
	}

	/// <summary>
	/// Checks every party in the list, not just the selected one, and an empty list passes.
	/// </summary>
	public bool IsSetting()
	{
		foreach (var characters in party_data_list_)
		{
			foreach (var in_chara in characters)
			{
				// A slot is valid only if both ids are zero or both are set: a weapon with no
				// costume fails, and so does a costume with no weapon.
				if (in_chara.costume_ == 0 && in_chara.weapon_ != 0)
					return false;

				if (in_chara.costume_ != 0 && in_chara.weapon_ == 0)
					return false;
			}
		}

		return true;
	}

	//ミッションボタンが押された場合
	public void PushMissionButton()
	{
		drop_window_ = pool_.Spawn("Menu", drop_window_prefab_, new Vector3(), new Quaternion(), transform);
        drop_window_.localPosition = Vector3.zero;
		drop_window_.localScale = new Vector3(1.0f, 0.0f, 1.0f);

		int mission_id = game_system_.data_system.quest_data_system.mission_id;
		MissionDropWindow obj = drop_window_.GetComponent<MissionDropWindow>();
		obj.callBack_button = MissionWindowCallBack;
		// The drop list reads the current mission id, and its button callback despawns it.
		obj.SetData(mission_id, true);
	}

	public void MissionWindowCallBack(GameObject obj)
	{
		// Returns the drop list to the pool.
		pool_.Despawn("Menu", obj.transform);
	}


	//パーティデータ送信用に変換
	public void SetQuestPartyData()
	{
		//パーティ情報の処理
        UserParam user_param = game_system_.data_system.user_param;
        user_param.party_data.Clear();
		user_param.friend_data.reader_avatar_data.character_id = -1;
		int character_id = 0;

		//アバター
		List<AvatarParam> player_character_model = new List<AvatarParam>();

		// A fresh FriendData is created so a friend from an earlier start does not carry over; the
		// friend branch below fills it again.
		game_system_.data_system.user_param.friend_data = new FriendData();

        // Outside speed run, one PartyParam is built from the windows. The friend slot adds a
        // model and FriendData but no member_id.
        if (game_system_.data_system.battle_data_system.battle_type != BattleDataSystem.BATTLE_TYPE.SPEED_RUN)
        {
			PartyParam party_param = new PartyParam();

			//セットされていない場合は処理しない
			foreach (var in_chara in character_window_)
			{
				// Empty windows add nothing to the party or the model list.
				if (in_chara.memoria_.costume_.id == 0)
					continue;
                
                if (in_chara.memoria_.set_friend_ == false)
				{
                    //クエストで使用するキャラクターとアクセサリを入れる
					character_id = game_system_.data_system.dictionary_data_system.GetCostumeDictionary(in_chara.memoria_.costume_.id).character_id_;
					party_param.member_id.Add(character_id);

					// The slot's items are written onto the character entry before the model is
					// picked, so the costume-set branch below reads this slot's costume.
					foreach (var char2 in user_param.character_param)
					{
						if (char2.character_id == character_id)
						{
							char2.instance_weapon_id = in_chara.memoria_.weapon_.instance_id;
							char2.instance_costume_id = in_chara.memoria_.costume_.instance_id;

						}
					}

					// With avatars on, the character's avatar data is used; otherwise the avatar
					// comes from the costume set of the costume now recorded on that character.
					if (game_system_.data_system.user_param.avatar_enable)
					{
						player_character_model.Add(game_system_.data_system.user_param.get_avatar_data(character_id));
					}
					else
					{
						int card_id = game_system_.data_system.user_param.get_costume_instance_data(game_system_.data_system.user_param.get_character_data(character_id).instance_costume_id).id;
						AvatarParam param = game_system_.data_system.dictionary_data_system.GetCostumesetDictionary(card_id).GetAvatarParam();
						player_character_model.Add(param);
					}
				}
				else
				{
					FriendData friend = game_system_.data_system.user_param.friend_data;
					PartyMemoriaData selectCard = in_chara.memoria_;

					// The friend's id comes from menu_system.follow_id_, which Start reset to
					// empty and the friend list sets.
					friend.friend_id = game_system_.data_system.menu_system.follow_id_;

					int card_id = selectCard.costume_.id;
					AvatarParam param = game_system_.data_system.dictionary_data_system.GetCostumesetDictionary(card_id).GetAvatarParam();
					player_character_model.Add(param);
					friend.reader_avatar_data = param;
					// The friend's equipment is cloned so later changes to the window's slot data
					// do not reach FriendData.
					friend.reader_equip_weapon_data = selectCard.weapon_.Clone();
					friend.reader_equip_costume_data = selectCard.costume_.Clone();
				}
			}

			user_param.party_data.Add(party_param);

		}
        else
        {
			// In speed run, one PartyParam per party is added to both party_speed_run and
			// party_data, in list order; empty slots are skipped.
			user_param.party_speed_run.Clear();

            foreach (var characters in party_data_list_)
            {
                var party_param = new PartyParam();
                // 4人入ってなかったらはじく
                foreach (var memoria_id in characters)
                {
                    if (memoria_id.costume_ == 0)
                        continue;
                    int instance_id = user_param.get_costume_instance_data(memoria_id.costume_).id;
                    character_id = game_system_.data_system.dictionary_data_system.GetCostumeDictionary(instance_id).character_id_;

					if (game_system_.data_system.user_param.avatar_enable)
					{
						player_character_model.Add(game_system_.data_system.user_param.get_avatar_data(character_id));
					}
					else
					{
						int card_id = game_system_.data_system.user_param.get_costume_instance_data(game_system_.data_system.user_param.get_character_data(character_id).instance_costume_id).id;
						AvatarParam param = game_system_.data_system.dictionary_data_system.GetCostumesetDictionary(card_id).GetAvatarParam();
						player_character_model.Add(param);
					}
					
                    party_param.member_id.Add(character_id);

                    foreach (var char2 in user_param.character_param)
                    {
                        if (char2.character_id == character_id)
                        {
                            char2.instance_weapon_id = memoria_id.weapon_;
                            char2.instance_costume_id = memoria_id.costume_;
                        }
                    }
                }
                user_param.party_speed_run.Add(party_param);
                user_param.party_data.Add(party_param);
            }
        }
        
		// The collected models are passed on except during defense setup, which leads to no
		// battle.
		if (game_system_.data_system.arena_system.defense_team == false)
		{
		game_system_.common_resources.ControlerUnload(player_character_model);
		}

	}


	//選択中の人の情報
	public void PushArenaDetail()
	{
		// Copies the chosen enemy's id, party and data into the arena system's select fields
		// before asking for rival info.
		arena_system_.select_enemy_id = arena_system_.enemy_list[arena_system_.select_enemy].id_;
		arena_system_.select_enemy_party = arena_system_.enemy_list[arena_system_.select_enemy].param_;
		arena_system_.select_enemy_base_data = arena_system_.enemy_list[arena_system_.select_enemy];
		GameSystem.instance.button_system.state = ButtonState.Off;

		// The handler removes itself in RivalSucceeded, so each request opens the detail window
		// once.
		rival_list_API_.on_succeeded += RivalSucceeded;
		rival_list_API_.Request(arena_system_.select_enemy_id);

	}


	//対戦相手情報取得結果のコールバック
	private void RivalSucceeded(getRivalInfoResponse res)
	{
		rival_list_API_.on_succeeded -= RivalSucceeded;

		// Opens the enemy detail window with the cached list entry; the response is not read.
		OpenPartyDetail(arena_system_.enemy_list[arena_system_.select_enemy], true);
	}


	//対戦相手一覧取得API通信
	//敵クリック時、パーティ詳細画面を表示する
	void OpenPartyDetail(ArenaEnemyData in_data, bool is_arena)
	{
		Transform obj = GameSystem.instance.pool_system.Spawn("Menu", detail_new_prefab_, Vector3.zero, Quaternion.identity, transform);
		// Offsets by the negative of this menu's own y position, so the window lines up with the
		// parent's origin.
		obj.localPosition = new Vector3(0, -transform.localPosition.y, 0);
		obj.localScale = new Vector3(1.0f, 0.0f, 1.0f);
		arena_window_ = obj.GetComponent<ArenaPvpNewDetailWindow>();
		// Removed again in PushArenaEnd when the window closes.
		arena_window_.close_callback += PushArenaEnd;
		// An enemy opens the plain detail view; the user's own party is shown with the "go_party"
		// key.
		if (is_arena)
		arena_window_.SetDetail(in_data);
		else
			arena_window_.SetDetail(in_data, "go_party");
		
	}

	//アリーナのパーティ詳細画面を出す
	void PushPartyButton()
	{
		//攻撃陣営のパーティ表示
		ArenaEnemyData in_data = new ArenaEnemyData();

		in_data.name_ = game_system_.data_system.user_param.user_name;
		foreach (var memoria in party_memoria_data_)
		{
			// Only slots with both a costume and a weapon are shown.
			if (memoria.costume_.id > 0 && memoria.weapon_.id > 0)
			{
				ArenaEnemySoloData enemy = new ArenaEnemySoloData();
				//装備リストからデータ取得
				enemy.weapon_ = memoria.weapon_;
				enemy.costume_ = memoria.costume_;
				in_data.param_.Add(enemy);

			}
		}

		OpenPartyDetail(in_data, false);
		
	}


	//アリーナのパーティ詳細を閉じる
	void PushArenaEnd()
	{
		//リスナー削除
		arena_window_.close_callback -= PushArenaEnd;

		// Returns the detail window to the pool, clears the reference and turns the buttons back
		// on.
		GameSystem.instance.pool_system.Despawn("Menu", arena_window_.gameObject.transform);
		arena_window_ = null;
		GameSystem.instance.button_system.state = ButtonState.Normal;
	}

}
