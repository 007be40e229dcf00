/*
 * Body costume icon with the same lookup and highlight rule as MenuViewCostumeIcon, except that it
 * logs the id and passes true to the common icon's SetIcon.
 */
using UnityEngine;

/// <summary>
/// 着せ替えアイコンクラス
/// </summary>
public class MenuCostumesetIcon : MenuViewCostumeIcon
{
	public override void InitIcon(int id,int chara_id=0)
	{
		data_system_	= GameSystem.instance.data_system;

		ResourcesAvatar ra=data_system_.resources_data_system.GetCharacterAvatarDictionary(chara_id);
		Debug.Log("MenuViewCostumeIcon"+id);
		avatar_data_		= ra.body_data_dictionary[id];
		cos_id_             = id;
		AvatarParam avatar_param = data_system_.user_param.get_view_mode_avatar_data (chara_id);
		common_icon_.SetIcon (id, true);
		if (avatar_param.body_id == avatar_data_.id) {
			SetIconActive (true);
		} else {
			SetIconActive (false);
		}
	}


}
