/*
 * Facial-expression icon. The id overload takes its sprite from the facial motion resource and
 * highlights itself only when the selected character's current facial id equals id. The
 * UserEquipParam overload does nothing.
 */
using UnityEngine;

/// <summary>
/// 表情メニューのアイコンクラス
/// </summary>
public class MenuEmotionIcon : MenuViewModeIconBase {

	CharacterViewMain		main_;
	public 	ResourcesViewModeFacialMotion			facial_data_;

	public override void InitIcon(UserEquipParam data)
	{
		
	}
	public override void InitIcon(int id,int chara_id=0)
	{
		// CharacterViewMain is looked up once and reused.
		if (main_ == null) {
			main_ = GameObject.Find ("CharacterViewMain").GetComponent<CharacterViewMain> ();
		}
		
		data_system_ = GameSystem.instance.data_system;
		facial_data_		= data_system_.resources_data_system.GetViewModeFacialMotion(id);
		SetIcon(facial_data_.icon_name);

		int now_character_id = main_.change_character_.select_character_id;
		SetIconActive (false);
		if( main_.change_character_.GetPlayFacialMotionId(now_character_id)==id ){
			SetIconActive (true);
		}

	}
}
