/*
 * Resumes an interrupted speedrun after returning to the menu. The coroutine waits for the resume
 * request and then loads every party with the fixed id 2001. It restores floor, bond gauge,
 * points, remaining hit points and music settings. Finally it waits for the area list to find
 * which area holds the resumed floor. Each request is polled once per frame so the steps run in
 * order, and all results are written into the shared data and speedrun systems. The saved backup
 * scene and the revenge flag then choose the load flags and whether the Quest scene or the
 * speedrun strategy menu opens next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using WebClient.Struct;

public class HomeGetReturnSpeedrunData : MenuPrefabBase
{

    returnSpeedrunAPI return_api_ = new returnSpeedrunAPI();
    getPartyAPI party_api_ = new getPartyAPI();
    getAreaAPI get_area_api_ = new getAreaAPI();

    //==========================================================================
	// パーツの初期化
	//==========================================================================
	public HomeGetReturnSpeedrunData() { /* Nothing */ }

	//==========================================================================
	// 開始処理
	//--------------------------------------------------------------------------
	// param:なし
	//--------------------------------------------------------------------------
	// return:なし
	//==========================================================================
	void Start() {
        // The resume request is sent before the coroutine starts, because the coroutine reads its
        // data as soon as is_end becomes true.
        return_api_.Request();
        StartCoroutine(WaitEndAPI());
	}

    //==========================================================================
	// API終了待ち
	//--------------------------------------------------------------------------
	// param:なし
	//--------------------------------------------------------------------------
	// return:なし
	//==========================================================================
    IEnumerator WaitEndAPI()
    {
        DataSystem system = GameSystem.instance.data_system;
        UserEquipParam equip = null;
        DictionaryCostume costume = null;

        PartyParam party_param = new PartyParam();
         
        int kizuna_count = 0;

        //API終了待ち
        while (true)
        {
            if (return_api_.is_end)
            {
                break;
            }
            yield return null;
        }

        // Party loading starts only after the resume request ends, and every party list returned
        // is used, not only the first.
        party_api_.Request(2001);

        while (true)
        {
            if (party_api_.is_end)
            {
                break;
            }
            yield return null;
        }
        // Both lists are cleared and refilled together. Each PartyParam object is added to both
        // lists, so they share the same instances.
        system.user_param.party_speed_run.Clear();
        system.user_param.party_data.Clear();
        for (int i = 0; i < party_api_.party_data_list.Count; i++)
        {
            // A fresh PartyParam for each list keeps the members of different parties apart. Slots
            // with costume 0 are skipped.
            party_param = new PartyParam();
            for (int j = 0; j < party_api_.party_data_list[i].Count; j++)
            {
                if (party_api_.party_data_list[i][j].costume_ != 0)
                {
                    equip = system.user_param.get_costume_instance_data(party_api_.party_data_list[i][j].costume_);
                    costume = system.dictionary_data_system.GetCostumeDictionary(equip.id);
                    //Character管理パラメーターセット
                    SetCharacterParam(costume.character_id_, party_api_.party_data_list[i][j].costume_, party_api_.party_data_list[i][j].weapon_);

                    party_param.member_id.Add(costume.character_id_);
                }
               
            }
            system.user_param.party_speed_run.Add(party_param);
            system.user_param.party_data.Add(party_param);
        }

        system.quest_data_system.mission_id = return_api_.data.resume_floor.info_id;
        system.speedrun_system.floor_id = return_api_.data.resume_floor.info_id;
        // Characters 7 and 8 of the decimal floor id become the floor number. For example,
        // 123456789 gives "123456789".Substring(7, 2) = "89", so quest_floor is 89. The id needs
        // at least nine digits or Substring throws.
        system.quest_data_system.quest_floor = int.Parse(return_api_.data.resume_floor.info_id.ToString().Substring(7, 2));
        // Gauge values are copied in order into is_party_kizuna_point starting at index 0, so that
        // array must be at least as long as kizuna_gage.
        foreach (int kizuna in return_api_.data.kizuna_gage)
        {
            system.speedrun_system.is_party_kizuna_point[kizuna_count] = kizuna;
            kizuna_count++;
        }
        //speedrun用パラメーター入力
        system.battle_data_system.battle_type = BattleDataSystem.BATTLE_TYPE.SPEED_RUN;
        // The party chosen before the interruption is read from the battle backup and used both as
        // the speedrun party number and as the selected party.
        system.speedrun_system.party_number = GameSystem.instance.backup_system.battle_backup_system_.is_speedrun_select_party;
        system.user_param.select_party_id = GameSystem.instance.backup_system.battle_backup_system_.is_speedrun_select_party;
        // The returned points are added to the running total rather than assigned.
        system.user_param.run_point += return_api_.data.point;
        //wave情報をセット
        if(system.speedrun_system.floor_data.floorData == null)
        {
            system.speedrun_system.floor_data.floorData = new FloorData();
        }
        system.speedrun_system.floor_data.floorData = return_api_.data.resume_floor;
        // The resumed floor record is stored as the current floor and also supplies the wave data.
        system.quest_data_system.quest_data.SetWaveData(return_api_.data.resume_floor);

        //戦闘終了時にHPが0だったらデットフラグをセット
        updateSpeedrunAPI.RemainHpData data = JsonMapper.ToObject<updateSpeedrunAPI.RemainHpData>(return_api_.data.remain_hp);

        BattleParam.CharacterParty battle_party = new BattleParam.CharacterParty();
        BattleDataSystem battle_system = GameSystem.instance.data_system.battle_data_system;
        bool dead_check = false;

        // hp_list is indexed by party, then by member. Each party's list must have at least as
        // many entries as that party's param_list.
        for (int i = 0; i < data.hp_list.Count; i++)
        {
            battle_party = battle_system.GetPartyData(i);

            for(int j=0; j<battle_party.param_list.Count; j++)
            {
                battle_party.param_list[j].hp_ = data.hp_list[i][j];
            }

            // A party is marked dead only when every member's hit points are 0, so a party with no
            // members is also marked dead. Flags of surviving parties are not set back to false
            // here.
            dead_check = true;
            for(int j = 0; j < battle_party.param_list.Count;j++)
            {
                if (battle_party.param_list[j].hp_ != 0)
                {
                    dead_check = false;
                    break;
                }
            }

            if (dead_check)
            {
                system.speedrun_system.is_dead_party_[i] = true;
            }
        }

        // The three music ids for the quest, normal battle and boss battle come from the resumed
        // floor record.
        system.data_param.quest_bgm_id = return_api_.data.resume_floor.floor_bgm;
        system.data_param.battle_bgm_id = return_api_.data.resume_floor.battle_bgm;
        system.data_param.battle_boss_bgm_id = return_api_.data.resume_floor.boss_bgm;

        // The area list is requested only after the floor data is stored, since the search below
        // compares each floor against its info_id.
        get_area_api_.Request();

        while(true)
        {
            if(get_area_api_.is_end)
            {
                break;
            }

            yield return null;
        }
        system.speedrun_system.area_data_list = get_area_api_.area_data;
        // select_area_data ends up as the index of the last area whose floor list contains the
        // resumed floor. For example, a match in the area at index 2 sets it to 2. With no match,
        // it keeps its previous value.
        int area_data_count = 0;
        foreach(AreaData data2 in get_area_api_.area_data)
        {
            foreach(FloorInfo info in data2.floor_list)
            {
                if(info.mission_id == system.speedrun_system.floor_data.floorData.info_id)
                {
                    system.speedrun_system.select_area_data = area_data_count;
                }
            }

            area_data_count++;
        }

        system.data_param.return_mission_ = 0;

        BackupSystem backup_system = GameSystem.instance.backup_system;
        system.battle_data_system.battle_type = BattleDataSystem.BATTLE_TYPE.SPEED_RUN;
        // BATTLE and QUEST resume straight into the Quest scene with everything loaded. NONE and
        // STRATEGY go to the speedrun strategy menu, loading enemy data only for a revenge run.
        // Any other value changes no scene.
        switch (backup_system.battle_backup_system_.backup_battle_param.backup_scene_)
        {
            case BACKUP_SCENE.BATTLE:
            case BACKUP_SCENE.QUEST:
                system.speedrun_system.is_first_floor = false;
                backup_system.backup_load_flags = BackupSystem.BACKUP_SYSTEM_LOAD.kALL_LOAD;
                state_control_.NextScene("Quest", 0, 200);
                break;
                
            case BACKUP_SCENE.NONE:
            case BACKUP_SCENE.STRATEGY:
                if (backup_system.battle_backup_system_.is_speedrun_revenge)
                {
                    system.speedrun_system.is_revenge = true;
                    system.speedrun_system.is_first_floor = false;
                    backup_system.backup_load_flags = BackupSystem.BACKUP_SYSTEM_LOAD.kENMEY_LOAD;
                    state_control_.NextScene("Menu_Speedrun_Strategy", 0, 200);
                }
                else
                {
                    system.speedrun_system.is_first_floor = false;
                    backup_system.backup_load_flags = BackupSystem.BACKUP_SYSTEM_LOAD.kNONE_LOAD;
                    state_control_.NextScene("Menu_Speedrun_Strategy", 0, 200);
                }
                break;
        }
    }

    //==========================================================================
    // キャラクターパラメーター作成
    //--------------------------------------------------------------------------
    // param:キャラクターID、コスチュームID、武器ID
    //--------------------------------------------------------------------------
    // return:なし
    //==========================================================================
    void SetCharacterParam(int character_id, int costume_id, int weapon_id)
    {
        // Only the first character whose id matches is updated; without a match, nothing changes.
        List<UserCharacterParam> c_list = GameSystem.instance.data_system.user_param.character_param;
        foreach (UserCharacterParam user_character in c_list)
        {
            if (user_character.character_id == character_id)
            {
                user_character.instance_costume_id = costume_id;
                user_character.instance_weapon_id = weapon_id;
                break;
            }
        }
    }

}
