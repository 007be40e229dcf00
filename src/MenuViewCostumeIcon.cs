/*
 * Body costume icon for one character. The id overload reads that body's avatar data for chara_id,
 * records cos_id_ and draws it through common_icon_. It highlights itself when the user's
 * view-mode avatar uses the same body id; the UserEquipParam overload is empty.
 */
using UnityEngine;

/// <summary>
/// 着せ替えアイコンクラス
/// </summary>
public class MenuViewCostumeIcon : MenuViewModeIconBase
{
	[SerializeField]
	protected MenuCommonIcon	common_icon_;

	public 	AvatarEquipment		avatar_data_;
	public 	int					cos_id_;
	
	public override void InitIcon(UserEquipParam data){
	}
	public override void InitIcon(int id,int chara_id=0) {
		data_system_ = GameSystem.instance.data_system;

		ResourcesAvatar ra=data_system_.resources_data_system.GetCharacterAvatarDictionary(chara_id);
		avatar_data_		= ra.body_data_dictionary[id];
		AvatarParam avatar_param = data_system_.user_param.get_view_mode_avatar_data (chara_id);
		cos_id_             = id;
		common_icon_.SetIcon (id, false);
		if (avatar_param.body_id == avatar_data_.id) {
			SetIconActive (true);
		} else {
			SetIconActive (false);
		}
	}
}
