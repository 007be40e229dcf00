/*
 * Builds the strategy scene's data on Start. It may initialise quest data, copies the current
 * floor, converts each of three battle parties into StrategyPartyData with HP and equipment per
 * character, and loads four shop entries before advancing the state. The lists it fills live on
 * the StrategyMain object, where MenuStrategy and the shop read them later.
 */
using UnityEngine;

public class StrategyDataController : MenuPrefabBase {

    public void Start()
    {
        SetPartyData();
    }

    void SetPartyData()
    {
        GameObject strategy_main = GameObject.Find("StrategyMain");
        StrategyMain main = strategy_main.GetComponent<StrategyMain>();
        DataSystem data_system = GameSystem.instance.data_system;

        // Quest data is initialised only when the floor is zero and no battle result exists yet.
        if (data_system.quest_data_system.quest_floor == 0 && data_system.battle_data_system.battle_result.result == BattleDataSystem.BATTLE_RESULT.kNONE)
        {
            data_system.QuestDataInit();
        }

        // 現在の潜入予定フロアが何階か.
        main.floor_ = data_system.quest_data_system.quest_floor;

        // Parties are numbered 0 to 2. Characters within a party are numbered from zero in
        // param_list order.
        for (int i = 0; i < 3; i++)
        {
            StrategyPartyData party_data = new StrategyPartyData();
            party_data.number = i;

            for (int j = 0; j < GameSystem.instance.data_system.battle_data_system.GetPartyData(i).param_list.Count; j++)
            {
                StrategyCharacterData character_data = new StrategyCharacterData();
                UserCharacterParam character_param = new UserCharacterParam();
                UserEquipParam costume_ = new UserEquipParam();

                character_data.id_ = j;
                character_data.max_hp_ = data_system.battle_data_system.GetPartyData(i).param_list[j].memoria_basic_param.max_hp_;
                character_data.now_hp_ = data_system.battle_data_system.GetPartyData(i).param_list[j].hp_;

                // user_param更新
                // character_dataからキャラクターとユニークID引っ張ってくる
                character_param = data_system.user_param.get_character_data(data_system.battle_data_system.GetPartyData(i).param_list[j].OriginalCharacterID);

                // ユーザーが使っている装備をリストに突っ込む
                    // コスチューム
                costume_ = data_system.user_param.get_costume_instance_data(character_param.instance_costume_id);
                character_data.costume_ = costume_;

                    // 武器
                costume_ = data_system.user_param.get_weapon_instance_data(character_param.instance_weapon_id);
                character_data.weapon_ = costume_;

                character_data.leader_ = false;
                // Only the first character of each party is marked leader.
                if (j == 0)
                {
                    character_data.leader_ = true;
                }
                party_data.character_data_.Add(character_data);
            }

            // パーティ編成外なら1.
            if (party_data.character_data_.Count == 0)
            {
                data_system.speedrun_system.is_dead_party_[i] = true;
            }
            main.party_data_.Add(party_data);
        }

        // Four shop entries use dictionary ids 1 to 4. On the first floor, each entry's buy_num is
        // zeroed before the entry is stored.
        for (int i = 0; i < 4; i++)
        {
            StrategyShopData shop_data = new StrategyShopData();

            // 初回接続時はリセット.
            if(GameSystem.instance.data_system.speedrun_system.is_first_floor)
            {
                data_system.dictionary_data_system.GetStrategyShopDictionary(i + 1).buy_num = 0;
            }
            shop_data.shop_data = data_system.dictionary_data_system.GetStrategyShopDictionary(i + 1);
            shop_data.flavor_text_ = "アイテムの説明" + i;

            main.shop_data_.Add(shop_data);
        }

        // NextState is called only after all party and shop data have been added.
        NextState();
    }
}
