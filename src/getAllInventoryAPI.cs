/*
 * Fetches the user's full inventory and rebuilds four parts of the saved user data from it:
 * weapons, costumes, characters with their avatars, and the arena defense party. Each part is
 * cleared and refilled from the reply in server order, so nothing from an earlier call survives.
 * Everything is saved once at the end.
 */
using WebClient.API.memoria;
using WebClient.Struct;

//-----------------------------------
/// <summary>
/// ユーザーが持つ全アイテムを取得する
/// </summary>
//-----------------------------------
public class getAllInventoryAPI : MenuAPIBase<getAllInventoryResponse, WebClient.API.memoria.getAllInventoryAPI>
{
	//-----------------------------------
	//リクエスト
	//-----------------------------------
	public void Request()
	{
		Initialize();

		API_.Request(session_id);
	}
	//-----------------------------------
	// 返答を受けた
	//-----------------------------------
	override protected void Success(getAllInventoryResponse res)
	{
		//common処理
		base.Success( res );
		//追加--------------
		DataSystem		data_system = GameSystem.instance.data_system;
		UserParam		user_param = data_system.user_param;
		{
			user_param.weapon_list.Clear();
			foreach( EquipData data in res.weapons )
			{
				UserEquipParam	res_data = new UserEquipParam( data );
				user_param.weapon_list.Add( res_data );
			}
		}
		{
            user_param.costume_list.Clear();
			foreach( EquipData data in res.costumes )
			{
				UserEquipParam	res_data = new UserEquipParam( data );
				user_param.costume_list.Add( res_data );
			}
		}
        {
            user_param.character_param.Clear();
            user_param.avatar_data_list.Clear();
            foreach (WebClient.Struct.CharacterData data in res.characters)
            {
                UserCharacterParam character_param = new UserCharacterParam();
                // id and character_id both take the master id.
                character_param.id = data.master_id;
                character_param.character_id = data.master_id;
                character_param.feeling_point = data.intimacy;
                // Status 6 marks the character as new; any other status leaves the flag false.
                character_param.new_flag_ = (data.status == 6);//new
                user_param.character_param.Add(character_param);

                // Builds one avatar entry per character in the same pass, so both lists stay in
                // step.
                AvatarParam avatar_param = new AvatarParam(data.master_id);
                avatar_param.body_id = data.avatar_id;
                foreach (int accessory_id in data.avatar_acce_id)
                {
                    // Zero entries are skipped: accessory ids 12, 0, 5 become the list 12, 5.
                    if (accessory_id != 0)
                    {
                        avatar_param.accessories_id_list.Add(accessory_id);
                    }
                }
                user_param.avatar_data_list.Add(avatar_param);
            }
        }
        {
            // Only the costume and weapon instance ids of each defense unit are kept.
            user_param.arena_defense_party.Clear();
            foreach (PartyUnitData data in res.defence_party)
            {
                UserDefenseParty res_data = new UserDefenseParty();
                res_data.costume_instance_id = data.costume;
                res_data.weapon_instance_id = data.weapon;
                user_param.arena_defense_party.Add(res_data);
            }
        }
		// A single save after all four parts are rebuilt.
		data_system.SaveParam();
	}
}
