/*
 * Resumes an interrupted mission after returning to the menu. It requests the resume data.
 * Depending on one digit of the resumed mission id, it may also wait for the event or advent
 * request. It then loads the matching party and rebuilds the user's party and wave data. Each
 * request is started and then polled once per frame inside the WaitEndAPI coroutine, so the steps
 * run strictly one after another. Results are written in place into the shared game data system,
 * and the return-mission marker is reset once the restore is done.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WebClient.Struct;

// outgameover用API等通信処理
public class HomeGetReturnMissionData : MenuPrefabBase {

    /// <summary>
    /// Each request object lives as long as the component and is polled through its is_end flag
    /// until the response has arrived.
    /// </summary>
    returnMissionAPI return_api_ = new returnMissionAPI();
    getPartyAPI party_api_ = new getPartyAPI();
    getEventMissionAPI event_api_ = new getEventMissionAPI();
    getAdventAPI advent_api = new getAdventAPI();

    //==========================================================================
	// パーツの初期化
	//==========================================================================
	public HomeGetReturnMissionData() { /* Nothing */ }

	//==========================================================================
	// 開始処理
	//--------------------------------------------------------------------------
	// param:なし
	//--------------------------------------------------------------------------
	// return:なし
	//==========================================================================
	void Start() {
        // The request is sent before the coroutine starts because the coroutine reads
        // return_api_.data as soon as is_end becomes true.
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
        
        // Only one party entry is built here, and it is filled from the first party list alone.
        PartyParam party_param = new PartyParam();
         
        //API終了待ち
        while (true)
        {
            if (return_api_.is_end)
            {
                break;
            }
            yield return null;
        }

        // The third character of the decimal mission id selects the branch. For example, info_id
        // 1023001 gives "1023001".Substring(2, 1) = "2", so the event request is also made. The id
        // needs at least three digits or Substring throws.
        int info_id = int.Parse(return_api_.data.resume_data.info_id.ToString().Substring(2, 1));

        //ミッションID2はイベントのため別指定
        if (info_id == 2)
        {
            event_api_.Request();

            while (true)
            {
                if (event_api_.is_end)
                {
                    break;
                }
                yield return null;
            }
        }

        if(info_id == 4)
        {
            advent_api.Request();

            while (true)
            {
                if (advent_api.is_end)
                {
                    break;
                }
                yield return null;
            }
        }

        // When the digit is 1, 5 or 6, the party is loaded with the fixed id 1000. Any other digit
        // passes the whole mission id instead.
        if (info_id == 1 || info_id == 5 || info_id == 6)
        {
            party_api_.Request(1000);
        }
        else
        {
            party_api_.Request(return_api_.data.resume_data.info_id);
        }
        
        while (true)
        {
            if (party_api_.is_end)
            {
                break;
            }
            yield return null;
        }
        // The existing party list is cleared so that the restored party becomes its only entry.
        system.user_param.party_data.Clear();
        for (int j = 0; j < party_api_.party_data_list[0].Count; j++)
        {
            // Slots with costume 0 are skipped, so member_id holds only the filled slots, in slot
            // order.
            if (party_api_.party_data_list[0][j].costume_ != 0)
            {
                equip = system.user_param.get_costume_instance_data(party_api_.party_data_list[0][j].costume_);
                costume = system.dictionary_data_system.GetCostumeDictionary(equip.id);
                //Character管理パラメーターセット
                SetCharacterParam(costume.character_id_, party_api_.party_data_list[0][j].costume_, party_api_.party_data_list[0][j].weapon_);

                party_param.member_id.Add(costume.character_id_);
            }
        }
        system.user_param.party_data.Add(party_param);

        // The full mission id and its wave data both come from the same resume record.
        system.quest_data_system.mission_id = return_api_.data.resume_data.info_id;
        system.quest_data_system.quest_data.SetWaveData(return_api_.data.resume_data);
        // Resetting to 0 marks the pending return as handled, the same value
        // HomeSelectReturnBattle writes when the player declines.
        system.data_param.return_mission_ = 0;

        BackupSystem backup_system = GameSystem.instance.backup_system;
        // The saved backup scene decides how much backup data is loaded next: BATTLE loads
        // everything, QUEST loads quest data, and any other value loads none.
        switch (backup_system.battle_backup_system_.backup_battle_param.backup_scene_)
        {
            case BACKUP_SCENE.BATTLE:
                GameSystem.instance.backup_system.backup_load_flags = BackupSystem.BACKUP_SYSTEM_LOAD.kALL_LOAD;
                break;
            case BACKUP_SCENE.QUEST:
                GameSystem.instance.backup_system.backup_load_flags = BackupSystem.BACKUP_SYSTEM_LOAD.kQUEST_LOAD;
                break;
            default:
                GameSystem.instance.backup_system.backup_load_flags = BackupSystem.BACKUP_SYSTEM_LOAD.kNONE_LOAD;
                break;
        }

        NextState();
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
        // Only the first character with a matching id is updated; if none matches, nothing
        // changes.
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
