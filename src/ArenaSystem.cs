/*
 * Shared arena state used across the arena screens. It holds the player's standing, opponent and
 * boss lists, ranking page, battle records, reward brackets, the current opponent selection and
 * ranking search settings. The Conv* methods copy one server response type into these fields. Most
 * replace the target list with a new instance, and all return true. Dummy* methods fill the same
 * fields with fixed values for offline use. ArenaMain's Update counts down self_data.combo_time
 * and last_reload_time here once per second. Medal and gem counts are not stored here but read and
 * written through the user's item data.
 */
using UnityEngine;
using System.Collections.Generic;

using WebClient.API.arena;
using WebClient.Struct;

public class ArenaSystem : MonoBehaviour
{
    /// <summary>
    /// Ids used only by the Dummy* builders.
    /// </summary>
    const int SAMPLE_ITEM_ID    = 71100001;
    const int SAMPLE_COSTUME_ID = 21001020;
    const int SAMPLE_WEAPON_ID  = 31010701;

    public const int ITEM_ID_MEDAL     = 70800001;
    /// <summary>
    /// Besides its name, the dummy builders use it as a count and step of 10.
    /// </summary>
    public const int GEM_COST          = 10;

    /// <summary>
    /// Matches the highest explicit case in GetDecorationName.
    /// </summary>
    public const int TITLE_MAX  = 14; // 称号の最大値

    /// <summary>
    /// Caps the rows kept by ConvGetRankingListData and the rows made by DummyRankingData.
    /// </summary>
    public int RANKING_VIEW_WIDTH { get { return 50; } }

    public enum ENEMY_TYPE
    {
        kPVP,
        kBOSS,
        // Other names of the PvP opponent (a player's team, fought as an NPC).
        NORMAL = kPVP,
        Npc = kPVP,
    }

    bool reload_status_ = false;

    [SerializeField]
    ENEMY_TYPE enemy_type_ = ENEMY_TYPE.kPVP;
    [SerializeField]
    List<BattlePvPEnemyData> battle_pvpenemy_equip_data_ = new List<BattlePvPEnemyData>();
    [SerializeField]
    int battle_player_id_ = 0;                  // 闘技場対戦相手ID
    [SerializeField]
    int boss_battle_id_ = 0;                    // ボスバトルID
    [SerializeField]
    long defense_record_id_ = 0;                // 攻撃対象のリプレイDB上のID
    [SerializeField]
    bool bonus_add_parameter_ = false;          // true ならボスにボーナスパラメータを付与
    [SerializeField]
    int succession_win_count_ = 0;              // ボス対戦で連勝した数
    [SerializeField]
    bool is_defense_team_ = false;
    [SerializeField]
    bool revenge_ = false;                      // 仇討ち対象かどうか
    [SerializeField]
    int boss_id_ = 0;
    [SerializeField]
    int ranking_ = 0;
    [SerializeField]
    int select_enemy_ = 0;
    [SerializeField]
    int select_enemy_id_ = 0;
    [SerializeField]
    string select_enemy_friend_code_ = string.Empty;
    /// <summary>
    /// Not serialized, so it is null until a caller assigns it.
    /// </summary>
    ArenaEnemyBaseData select_enemy_base_data_;
    [SerializeField]
    List<ArenaEnemySoloData> select_enemy_party_ = new List<ArenaEnemySoloData>();

    /// <summary>
    /// Chooses between the rank and offset ranking requests in ArenaGetRankingListConnect.
    /// </summary>
    bool ranking_search_mode_offset_ = false;
    [SerializeField]
    int select_search_rank_ = 0;
    /// <summary>
    /// The before_* fields hold the last committed search so a screen can go back to it;
    /// ConvGetTopInfoData sets them equal to the current search on first load.
    /// </summary>
    [SerializeField]
    int before_select_search_rank_ = 0;
    [SerializeField]
    string select_search_rank_button_ = string.Empty;
    string before_select_search_rank_button_ = string.Empty;
    int select_search_offset_ = 0;
    int before_select_search_offset_ = 0;

    List<WebClient.Struct.ArenaReward> reward_prize_list_ = new List<WebClient.Struct.ArenaReward>();

    int add_score_ = 0;
    int add_medal_ = 0;
    int add_stone_ = 0;
    int add_gem_   = 0;

    int add_exp_ = 0;

    int connect_number_ = 0;

    bool flg_paid_update_ = false;
    bool flg_allwin_update_ = false;

    /// <summary>
    /// Seconds remaining; ArenaMain decrements it once per second while it is positive.
    /// </summary>
    long last_reload_time_ = 0;

    ArenaSelfData       self_data_ = new ArenaSelfData();
    long                ranking_update_time_ = 0;
    UserCharacterParam player_data_ = null;

    List<ArenaEnemyData>        enemy_list_     = new List<ArenaEnemyData>();
    List<ArenaBossData>         boss_list_      = new List<ArenaBossData>();
    List<ArenaRankingData>      ranking_list_   = new List<ArenaRankingData>();
    ArenaResultData             result_data_    = new ArenaResultData();
    List<ArenaRewardData>       reward_list_    = new List<ArenaRewardData>();
    List<ArenaRecordData>       record_list_    = new List<ArenaRecordData>();

    private ArenaSoundManager    arena_sound_manager_ = new ArenaSoundManager();    // ArenaSoundManagerクラス

    //------------------------------------
    // 情報
    //------------------------------------
    public UserCharacterParam player_data
    {
        get { return player_data_; }
        set { player_data_ = value; }
    }

    public int battle_Player_id
    {
        get { return battle_player_id_; }
        set { battle_player_id_ = value; }
    }

    public int boss_battle_id
    {
        get { return boss_battle_id_; }
        set { boss_battle_id_ = value; }
    }

    public long defense_record_id
    {
        get { return defense_record_id_; }
        set { defense_record_id_ = value; }
    }

	public int succession_win_count
	{
		get{ return succession_win_count_; }
		set{ succession_win_count_ = value; }
	}

    public bool defense_team
    {
        get { return is_defense_team_; }
        set { is_defense_team_ = value; }
    }

    public bool bonus_add_parameter
    {
        get { return bonus_add_parameter_; }
        set { bonus_add_parameter_ = value; }
    }

    public bool revenge
    {
        get { return revenge_; }
        set { revenge_ = value; }
    }

    public ArenaSystem.ENEMY_TYPE  Enemy_Type
    {
        get { return enemy_type_; }
        set { enemy_type_ = value; }
    }

    public int boss_id
    {
        get { return boss_id_; }
        set { boss_id_ = value; }
    }

    public List<BattlePvPEnemyData> battle_pvpenemy_equip_data
    {
        get { return battle_pvpenemy_equip_data_; }
        set { battle_pvpenemy_equip_data_ = value; }
    }

    public bool reload_status
    {
        get { return reload_status_; }
        set { reload_status_ = value; }
    }

    /// <summary>
    /// Reads and writes the medal item count in the user's item data on each access; nothing is
    /// cached here.
    /// </summary>
    public int medal
    {
        // ユーザーパラメータにあるメダルアイテムにし、画面表示をこのカウントだけにする
        get { return GameSystem.instance.data_system.user_param.get_item_data(ITEM_ID_MEDAL).item_count; }
        set { GameSystem.instance.data_system.user_param.get_item_data(ITEM_ID_MEDAL).item_count = value; }
    }

    public int gem
    {
        get { return GameSystem.instance.data_system.user_param.get_item_data(GachaSystem.ITEM_ID_GEM).item_count; }
        set { GameSystem.instance.data_system.user_param.get_item_data(GachaSystem.ITEM_ID_GEM).item_count = value; }
    }

    public int ranking
    {
        get { return ranking_; }
        set { ranking_ = value; }
    }

    public int select_enemy
    {
        get { return select_enemy_; }
        set { select_enemy_ = value; }
    }

    public int select_enemy_id
    {
        get { return select_enemy_id_; }
        set { select_enemy_id_ = value; }
    }

    public string select_enemy_friend_code
    {
        get { return select_enemy_friend_code_; }
        set { select_enemy_friend_code_ = value; }
    }

    public ArenaEnemyBaseData select_enemy_base_data
    {
        get { return select_enemy_base_data_; }
        set { select_enemy_base_data_ = value; }
    }

    /// <summary>
    /// Handed out by reference, so ConvGetRivalInfoData clearing it also empties any list a caller
    /// is holding.
    /// </summary>
    public List<ArenaEnemySoloData> select_enemy_party
    {
        get { return select_enemy_party_; }
        set { select_enemy_party_ = value; }
    }

    public bool ranking_search_mode_offset { get { return ranking_search_mode_offset_; } set { ranking_search_mode_offset_ = value; } }
    public int select_search_rank { get { return select_search_rank_; } set { select_search_rank_ = value; } }
    public int select_search_offset { get { return select_search_offset_; } set { select_search_offset_ = value; } }
    public int before_select_search_rank { get { return before_select_search_rank_; } set { before_select_search_rank_ = value; } }
    public int before_select_search_offset { get { return before_select_search_offset_; } set { before_select_search_offset_ = value; } }
    public string select_search_rank_button { get { return select_search_rank_button_; } set { select_search_rank_button_ = value; } }
    public string before_select_search_rank_button { get { return before_select_search_rank_button_; } set { before_select_search_rank_button_ = value; } }

    public int add_score { get { return add_score_; } set { add_score_ = value; } }
    public int add_medal { get { return add_medal_; } set { add_medal_ = value; } }
    public int add_stone { get { return add_stone_; } set { add_stone_ = value; } }
    public int add_gem { get { return add_gem_; } set { add_gem_ = value; } }

    public int add_exp { get { return add_exp_; } set { add_exp_ = value; } }

    public int connect_number { get { return connect_number_; } set { connect_number_ = value; } }

    public List<WebClient.Struct.ArenaReward> reward_prize_list { get { return reward_prize_list_; } set { reward_prize_list_ = value; } }

    public bool flg_paid_update { get { return flg_paid_update_; } set { flg_paid_update_ = value; } }
    public bool flg_allwin_update { get { return flg_allwin_update_; } set { flg_allwin_update_ = value; } }

    public long last_reload_time { get { return last_reload_time_; } set { last_reload_time_ = value; } }

    //------------------------------------
    // データ
    //------------------------------------
    public ArenaSelfData self_data { get { return self_data_; } }

    public List<ArenaEnemyData> enemy_list { get { return enemy_list_; } set { enemy_list_ = value; } }
    public List<ArenaBossData> boss_list { get { return boss_list_; } set { boss_list_ = value; } }
    public List<ArenaRankingData> ranking_list { get { return ranking_list_; } set { ranking_list_ = value; } }
    public long ranking_update_time { get { return ranking_update_time_; } set { ranking_update_time_ = value; } }

    public ArenaResultData result_data { get { return result_data_; } set { result_data_ = value; } }
    public List<ArenaRewardData> reward_list { get { return reward_list_; } set { reward_list_ = value; } }

    public List<ArenaRecordData> record_list { get { return record_list_; } set { record_list_ = value; } }

    public ArenaSoundManager arena_sound_manager { get { return arena_sound_manager_; } set { arena_sound_manager_ = value; } }

    /// <summary>
    /// Same effect as the combo timer running out in ArenaMain.Update.
    /// </summary>
    public void ClearCombo()
    {
        self_data_.combo = 0;
        self_data_.combo_time = 0;
    }

    /// <summary>
    /// Looks up the rank for a score in the arena rank dictionary, then maps it to a symbol key.
    /// </summary>
    public string GetDecorationNameFromScore(int in_score)
    {
        string ret = string.Empty;
        {
            DictionaryArenaRank rank_data = GameSystem.instance.data_system.dictionary_data_system.GetArenaRankDictionary(in_score);
            ret = GetDecorationName(rank_data.rank);
        }
        return ret;
    }

    public string GetDecorationName(int in_type)
    {
        int index = in_type;
        string ret = string.Empty;
        {
            // Ranks 1 to 14 get their own key; any other value, 0 or negatives included, falls
            // back to the rank 1 symbol.
            switch (index)
            {
            case 1:    ret = "arena_rank_symbol_01";      break;
            case 2:    ret = "arena_rank_symbol_02_a";    break;
            case 3:    ret = "arena_rank_symbol_02_b";    break;
            case 4:    ret = "arena_rank_symbol_02_c";    break;
            case 5:    ret = "arena_rank_symbol_03_a";    break;
            case 6:    ret = "arena_rank_symbol_03_b";    break;
            case 7:    ret = "arena_rank_symbol_03_c";    break;
            case 8:    ret = "arena_rank_symbol_04_a";    break;
            case 9:    ret = "arena_rank_symbol_04_b";    break;
            case 10:   ret = "arena_rank_symbol_04_c";    break;
            case 11:   ret = "arena_rank_symbol_05_a";    break;
            case 12:   ret = "arena_rank_symbol_05_b";    break;
            case 13:   ret = "arena_rank_symbol_05_c";    break;
            case 14:   ret = "arena_rank_symbol_06";      break;
            default:   ret = "arena_rank_symbol_01";      break;
            }
        }
        return ret;
    }

    //------------------------------------
    //
    //------------------------------------
    public bool ConvGetTopInfoData(getTopInfoResponse res)
    {
        // Updates self_data_ in place rather than replacing it, so fields not set here keep
        // earlier values.
        self_data_.score = res.arena_info.battle_score;
        self_data_.rank = res.arena_info.battle_ranking;
        self_data_.medal = res.arena_info.battle_medal;
        self_data_.boss_number = res.arena_info.boss_number;

        // Any nonzero server flag counts as defending.
        if (res.arena_info.defense_flag == 0)
        {
            self_data_.defense_flag = false;
        }
        else
        {
            self_data_.defense_flag = true;
        }

        self_data_.reward_result_code = res.arena_info.reward_result_code;
        self_data_.reward_result_message = res.arena_info.reward_result_message;

        self_data_.combo = res.arena_info.succession_victory;   // 連勝した数

        // With no win streak the old combo_time is not overwritten here.
        if (self_data_.combo > 0)
        {
            self_data_.combo_time = res.arena_info.succession_victory_time; // 残り時間
        }

        last_reload_time_ = res.arena_info.update_remaining_time;

        // 各スコアによる称号（階級）を得る
        {
            // Title type and reward medal come from the local dictionary by score, while the
            // displayed title name comes from the server.
            DictionaryArenaRank rank_data = GameSystem.instance.data_system.dictionary_data_system.GetArenaRankDictionary(self_data.score);

            self_data_.title_type  = rank_data.rank;
            self_data_.reward_medal = rank_data.medal;
            self_data_.title_name = res.arena_info.battle_title_name;       
        }


        // A zero search rank means no ranking search was set up yet, so the first search target is
        // chosen here; later calls leave the current search alone.
        if (select_search_rank_ == 0)
        {
            // 自己のスコアが０の場合のランキングの自己情報
            string button_name = string.Empty;

            TextManager.TextData get_text;
            // Rank 0 means the player has no ranking, so the search starts at rank 1 with a
            // formatted label; otherwise it starts at the player's own rank with the self label.
            if (self_data_.rank == 0)
            {
                ranking_search_mode_offset_ = false;
                select_search_rank_ = 1;
                select_search_offset_ = 1;

                get_text = GameSystem.instance.text_manager.GetTextData("arena_rank");
                button_name = string.Format(get_text.text, select_search_rank_);
            }
            else
            {
                ranking_search_mode_offset_ = false;
                select_search_rank_ = self_data_.rank;
                select_search_offset_ = 1;

                get_text = GameSystem.instance.text_manager.GetTextData("arena_ranking_self");
                button_name = get_text.text;
            }

            select_search_rank_button_ = button_name;

            // Snapshot the initial search so the ranking screen starts with matching current and
            // previous values.
            before_select_search_rank_ = select_search_rank_;
            before_select_search_rank_button_ = select_search_rank_button_;
        }

        // Stored as the end time for the ranking period, exactly as the server sent it.
        self_data_.ranking_time = res.arena_info.arena_end_time;

        return true;
    }

    /// <summary>
    /// Fixed self data for offline testing; combo, title and timer fields are left unchanged.
    /// </summary>
    public void DummySelfData()
    {
        self_data_.score = 1000;
        self_data_.rank = 999999;
        self_data_.medal = 838861;
        self_data_.boss_number = 99;
        self_data_.defense_flag = true;
        self_data_.reward_result_code = 10;
        self_data_.reward_result_message = "けっかはぴょう！";
    }

    /// <summary>
    /// Rebuilds the opponent list from a matching-list response; each entry keeps only display
    /// fields and equipment ids, and its party list stays empty.
    /// </summary>
    public bool ConvGetMatchingListData(getMatchingListResponse res)
    {
        enemy_list_ = new List<ArenaEnemyData>();
        foreach (ArenaMatchUser match_user in res.match_user_list)
        {
            ArenaEnemyData enemy_data = new ArenaEnemyData();
            {
				// 勝敗判定
				if( match_user.win_flag > 0 ) {
					enemy_data.win_ = true;
				} else {
					enemy_data.win_ = false;
				}

                // 表示情報
                enemy_data.id_       = match_user.user_id;
                enemy_data.name_     = match_user.user_name;
                enemy_data.score_    = match_user.battle_score;
                enemy_data.rank_     = match_user.battle_ranking;
                
                // パラメータの上書き
                enemy_data.armor_id_  = match_user.costume_id;
                enemy_data.weapon_id_ = match_user.equipment_id;

                // This second check replaces the one above: only a win_flag of exactly 1 ends as a
                // win, so a flag of 2 becomes false.
                if( match_user.win_flag == 1 ) {
                    enemy_data.win_ = true;
                } else {
                    enemy_data.win_ = false;
                }

                enemy_data.load_end = false;
            }
            enemy_list_.Add(enemy_data);
        }
        return true;
    }

    public bool ConvGetRivalInfoData(getRivalInfoResponse res)
    {
        int index = 0;
        // Refills the existing list when there is one, so slot order follows the response and
        // index_ counts 0, 1, 2 in that order.
        if (select_enemy_party != null)
        {
            select_enemy_party.Clear();
        }
        else
        {
            select_enemy_party = new List<ArenaEnemySoloData>();
        }

        foreach (OpponentMemoria opponent_memoria in res.arena_rival_info.equip_set_data)
        {
            ArenaEnemySoloData solo = new ArenaEnemySoloData();
            {
                solo.index_ = index;
                solo.costume_ = new UserEquipParam(opponent_memoria.costume_equip_data);
                solo.weapon_  = new UserEquipParam(opponent_memoria.weapon_equip_data);
            }
            select_enemy_party.Add(solo);
            ++index;
        }

        return true;
    }

    /// <summary>
    /// Same conversion as ConvGetMatchingListData for the set response, except any positive
    /// win_flag counts as a win and friend_code_ is filled.
    /// </summary>
    public bool ConvSetMatchingListData(setMatchingListResponse res)
    {
        enemy_list_ = new List<ArenaEnemyData>();
        foreach (ArenaMatchUser match_user in res.match_user_list)
        {
            ArenaEnemyData enemy_data = new ArenaEnemyData();
            {
                // 勝敗判定
                if (match_user.win_flag > 0)
                {
                    enemy_data.win_ = true;
                }
                else
                {
                    enemy_data.win_ = false;
                }

                // 表示情報
                enemy_data.id_ = match_user.user_id;
                // Set to the literal text "null", not a null reference, so string checks for empty
                // or null do not match it.
                enemy_data.friend_code_ = "null";
                enemy_data.name_ = match_user.user_name;
                enemy_data.score_ = match_user.battle_score;
                enemy_data.rank_ = match_user.battle_ranking;

                // パラメータの上書き
                enemy_data.armor_id_ = match_user.costume_id;
                enemy_data.weapon_id_ = match_user.equipment_id;

                enemy_data.load_end = false;
            }
            enemy_list_.Add(enemy_data);
        }
        return true;
    }

    /// <summary>
    /// Rebuilds the boss list; name and level come from the local enemy dictionary and keep their
    /// defaults when no entry is found.
    /// </summary>
    public bool ConvGetBossListData(getBossListResponse res)
    {
        boss_list_ = new List<ArenaBossData>();
        foreach (ArenaBossBattle boss in res.boss_battle_list)
        {
            ArenaBossData boss_data = new ArenaBossData();
            {
                boss_data.mission_id_ = boss.boss_mission_id;
                boss_data.boss_id_ = boss.enemy_id;

                // 表示情報
                BattleParam.CharacterParam enemy_param = GameSystem.instance.data_system.dictionary_data_system.GetEnemyParam(boss_data.boss_id_, 0);
                if( null != enemy_param )
                {
                    boss_data.name_ = enemy_param.CharacterName;
                    boss_data.level_ = enemy_param.level_;
                }

                boss_data.wait_  = boss.refresh_time;
                boss_data.prize_gem_ = boss.gem;
                boss_data.prize_medal_ = boss.battle_medal;

                // A refresh wait of zero means the boss is available; any other value marks it
                // defeated.
                if (boss_data.wait_ == 0)
                {
                    boss_data.defeat_ = false;
                }
                else
                {
                    boss_data.defeat_ = true;
                }
                
                // Only a mask_flag of 1 unlocks the boss; every other value locks it.
                if (boss.mask_flag == 1)
                {
                    boss_data.lock_ = false;
                }
                else
                {
                    boss_data.lock_ = true;
                }

                {
                    const int TARGET_MISSION_SCALE_MAGNIFICATION = 10000;

                    // Keeps two digits starting at the ten-thousands place: 1230456 / 10000 = 123,
                    // and 123 % 100 = 23.
                    boss_data.unlock_story_ = (boss.target_mission_id / TARGET_MISSION_SCALE_MAGNIFICATION) % 100;	// 10000 桁 
                    UnityEngine.Debug.Log("boss_data_.unlock_story_ " + boss_data.unlock_story_);
                }
            }
            boss_list_.Add(boss_data);
        }
        return true;
    }

    /// <summary>
    /// Replaces result_data_ with a new object and copies the current, highest and last records
    /// field by field.
    /// </summary>
    public bool ConvGetRankingRecordData(getRankingRecordResponse res)
    {
        result_data_ = new ArenaResultData();
        {
            result_data_.current_record_.score_ = res.arena_ranking_record.current_record.battle_score;
            result_data_.current_record_.ranking_ = res.arena_ranking_record.current_record.ranking;
            result_data_.current_record_.victory_ = res.arena_ranking_record.current_record.victory;
            result_data_.current_record_.defeat_ = res.arena_ranking_record.current_record.defeat;
            result_data_.current_record_.def_victory_ = res.arena_ranking_record.current_record.defense_victory;
            result_data_.current_record_.def_defeat_ = res.arena_ranking_record.current_record.defense_defeat;

            result_data_.highest_record_.score_ = res.arena_ranking_record.highest_record.battle_score;
            result_data_.highest_record_.ranking_ = res.arena_ranking_record.highest_record.ranking;
            result_data_.highest_record_.victory_ = res.arena_ranking_record.highest_record.victory;
            result_data_.highest_record_.defeat_ = res.arena_ranking_record.highest_record.defeat;
            result_data_.highest_record_.def_victory_ = res.arena_ranking_record.highest_record.defense_victory;
            result_data_.highest_record_.def_defeat_ = res.arena_ranking_record.highest_record.defense_defeat;

            result_data_.last_record_.score_ = res.arena_ranking_record.last_record.battle_score;
            result_data_.last_record_.ranking_ = res.arena_ranking_record.last_record.ranking;
            result_data_.last_record_.victory_ = res.arena_ranking_record.last_record.victory;
            result_data_.last_record_.defeat_ = res.arena_ranking_record.last_record.defeat;
            result_data_.last_record_.def_victory_ = res.arena_ranking_record.last_record.defense_victory;
            result_data_.last_record_.def_defeat_ = res.arena_ranking_record.last_record.defense_defeat;
        }
        return true;
    }

    /// <summary>
    /// Rebuilds the defense record list; each record gets a four-slot party built from its own
    /// armor and weapon ids.
    /// </summary>
    public bool ConvGetDefenseRecordListData(getDefenseRecordListResponse res)
    {
        record_list_ = new List<ArenaRecordData>();
        foreach (ArenaDefenseRecord defense in res.arena_defense_record_list.arena_defense_record)
        {
            ArenaRecordData record_data = new ArenaRecordData();
            {
                record_data.medal_ = defense.battle_medal;
                record_data.score_ = defense.battle_score;
                // The response carries no rank, so every record gets 0.
                record_data.rank_ = 0;
                record_data.battle_title_ = defense.battle_title;
                record_data.armor_id_ = defense.costume_id;
                record_data.armor_lv_ = defense.costume_lv;
                record_data.armor_rare_ = defense.costume_rarity;
                record_data.defense_result_ = defense.defense_result;
                record_data.revenge_ = defense.revenge_flag;
                record_data.user_id_ = defense.user_id;
                record_data.battle_id_ = defense.defense_record_id;
                record_data.lv_ = defense.user_lv;
                record_data.name_ = defense.user_name;
                record_data.weapon_id_ = defense.weapon_id;
                record_data.weapon_lv_ = defense.weapon_lv;
                record_data.weapon_rare_ = defense.weapon_rarity;
                record_data.param_ = new List< ArenaEnemySoloData>();

                {
                    // All four slots repeat the same costume and weapon ids at level 1 and rarity
                    // 1, whatever armor_lv_ and weapon_lv_ say.
                    for (int i = 0; i < 4; i++)
                    {
                        ArenaEnemySoloData solo = new ArenaEnemySoloData();
                        solo.index_ = i;
                        solo.costume_ = new UserEquipParam();
                        solo.costume_.id = record_data.armor_id_;
                        solo.costume_.level = 1;
                        solo.costume_.rare = 1;

                        solo.weapon_ = new UserEquipParam();
                        solo.weapon_.id = record_data.weapon_id_;
                        solo.weapon_.level = 1;
                        solo.weapon_.rare = 1;

                        record_data.param_.Add(solo);
                    }
                }
            }
            record_list_.Add(record_data);
        }
        return true;
    }

    /// <summary>
    /// Makes 10 records: medals 10 to 19, scores 950 to 1040 in steps of 10, levels 15 to 24;
    /// param_ is left empty.
    /// </summary>
    public void DummyRecordData()
    {
        record_list_ = new List<ArenaRecordData>();
        for (int i = 0; i < GEM_COST; i++)
        {
            ArenaRecordData record_data = new ArenaRecordData();
            record_data.medal_ = GEM_COST + i;
            record_data.score_ = 950 + i * GEM_COST;
            record_data.battle_title_ = i;
            record_data.armor_id_ = SAMPLE_COSTUME_ID;
            record_data.armor_lv_ = 1;
            record_data.armor_rare_ = 3;
            record_data.defense_result_ = 0;
            // Only the fourth record, i == 3, is marked for revenge.
            if (i == 3) { record_data.revenge_ = 1; }
            else { record_data.revenge_ = 0; }
            record_data.user_id_ = i;
            record_data.battle_id_ = i;
            record_data.lv_ = 15 + i;
            record_data.name_ = "ダミーマシーン";
            record_data.weapon_id_ = SAMPLE_WEAPON_ID;
            record_data.weapon_lv_ = 1;
            record_data.weapon_rare_ = 3;
            record_list_.Add(record_data);
        }
    }

    /// <summary>
    /// Shared by both ranking responses; rows past the 50th are dropped, and the update time is
    /// stored even when the list is empty.
    /// </summary>
    bool ConvGetRankingListData(List<ArenaUserRanking> arena_user_ranking, int update_time )
    {
        int count = 0;
        ranking_list_ = new List<ArenaRankingData>();
        foreach (ArenaUserRanking user in arena_user_ranking)
        {
            ArenaRankingData ranking_data = new ArenaRankingData();
            {
                ranking_data.index_ = user.recoad_number;
                ranking_data.score_ = user.battle_score;
                ranking_data.title_ = user.battle_title;
                ranking_data.armor_id_ = user.costume_id;
                ranking_data.armor_lv_ = user.costume_lv;
                ranking_data.armor_rare_ = user.costume_rarity;
                ranking_data.rank_ = user.rank;
                ranking_data.lv_ = user.user_lv;
                ranking_data.name_ = user.user_name;
                ranking_data.weapon_id_ = user.weapon_id;
                ranking_data.weapon_lv_ = user.weapon_lv;
                ranking_data.weapon_rare_ = user.weapon_rarity;
            }
            ranking_list_.Add(ranking_data);
            ++count;
            // Checked after adding, so exactly 50 rows are kept when the response has more.
            if (count >= RANKING_VIEW_WIDTH) { break; }
        }
        ranking_update_time_ = update_time;

        return true;
    }

    public bool ConvGetRankingListData(getRankingListOffsetResponse res)
    {
        // The offset and rank responses carry the same list shape, so both overloads forward here.
        this.ConvGetRankingListData(res.arena_ranking_list.arena_user_ranking, res.arena_ranking_list.update_time);
        return true;
    }

    public bool ConvGetRankingListData(getRankingListResponse res)
    {
        this.ConvGetRankingListData(res.arena_ranking_list.arena_user_ranking, res.arena_ranking_list.update_time);
        return true;
    }

    /// <summary>
    /// Makes 50 rows ranked 1 to 50 with scores from 1050 down to 1001; index_ and title_ stay 0.
    /// </summary>
    public void DummyRankingData()
    {
        ranking_list_ = new List<ArenaRankingData>();
        for (int i = 0; i < RANKING_VIEW_WIDTH; i++)
        {
            ArenaRankingData ranking_data = new ArenaRankingData();
            ranking_data.score_ = 1050-i;
            ranking_data.armor_id_ = SAMPLE_COSTUME_ID;
            ranking_data.armor_lv_ = 1;
            ranking_data.armor_rare_ = 3;
            ranking_data.rank_ = i + 1;
            ranking_data.lv_ = 99;
            ranking_data.name_ = "ダミーネーター";
            ranking_data.weapon_id_ = SAMPLE_WEAPON_ID;
            ranking_data.weapon_lv_ = 1;
            ranking_data.weapon_rare_ = 3;
            ranking_list_.Add(ranking_data);
        }
        ranking_update_time_ = 1000000;
    }

    /// <summary>
    /// Rebuilds the reward brackets, copying each bracket's borders and its rewards in response
    /// order.
    /// </summary>
    public bool ConvGetRewardInfoData(getRewardInfoResponse res)
    {
        reward_list_ = new List<ArenaRewardData>();
        foreach( ArenaBorderReward border_reward in res.arena_reward_info.arena_border_reward)
        {
            ArenaRewardData reward_data = new ArenaRewardData();
            {
                reward_data.border_bottom_ = border_reward.border_bottom;
                reward_data.border_top_    = border_reward.border_top;
                reward_data.reward_        = new List<ArenaRewardSoloData>();
                foreach( WebClient.Struct.ArenaReward arena_reward in border_reward.arena_reward)
                {
                    ArenaRewardSoloData solo_data = new ArenaRewardSoloData();
                    {
                        solo_data.number_         = arena_reward.reward_count;
						solo_data.master_id_ 	  = arena_reward.reward_master_id;
                    }
                    reward_data.reward_.Add(solo_data);
                }
            }
            reward_list_.Add(reward_data);
        }
        return true;
    }

    public void DummyRewardData()
    {
        reward_list_ = new List<ArenaRewardData>();
        for (int i = 0; i < 15; i++)
        {
            ArenaRewardData reward_data = new ArenaRewardData();
            // Bracket i spans ranks i*10+1 to i*10+10, so i = 0 gives 1 to 10 and i = 14 gives 141
            // to 150.
            reward_data.border_bottom_ = i * GEM_COST + GEM_COST;
            reward_data.border_top_    = i*GEM_COST + 1;
            reward_data.reward_        = new List<ArenaRewardSoloData>();
            for (int j = 0; j < 2; j++ )
            {
                ArenaRewardSoloData solo_data = new ArenaRewardSoloData();
                if (j == 0)
                {
                    solo_data.number_ = 1;
                    solo_data.master_id_ = SAMPLE_WEAPON_ID;
                }
                else
                {
                    // Item count falls by 2 per bracket, from 200 at i = 0 to 172 at i = 14.
                    solo_data.number_ = GEM_COST*20 - i*2;
                    solo_data.master_id_ = SAMPLE_ITEM_ID;
                }
                reward_data.reward_.Add(solo_data);
            }
            reward_list_.Add(reward_data);
        }
    }

    void DummyPlayerData()
    {
        // The new object is replaced right away, so player_data_ ends up referencing the user's
        // first character param.
        player_data_ = new UserCharacterParam();
        player_data_ = GameSystem.instance.data_system.user_param.character_param[0];
    }

    void DummyResultData()
    {
    }

}
