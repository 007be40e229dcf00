/*
 * Pose icon. The id overload loads the motion entry and builds the sprite name from the unpadded
 * id, so 12 gives ch_pose_icon_12. It highlights itself when the selected character's playing
 * motion id equals id.
 */
using UnityEngine;

/// <summary>
/// ポーズアイコン
/// </summary>
public class MenuPoseIcon : MenuViewModeIconBase {

	CharacterViewMain		main_;

	public DictionaryViewModeMotion		motion_data_;

	public override void InitIcon(UserEquipParam data)
	{
		
	}
	
	public override void InitIcon(int id,int chara_id=0)
	{
		if (main_ == null) {
			main_ = GameObject.Find ("CharacterViewMain").GetComponent<CharacterViewMain> ();
		}
		
		data_system_	= GameSystem.instance.data_system;
		motion_data_	= data_system_.dictionary_data_system.GetViewModeMotion(id);
		SetIcon("ch_pose_icon_"+id.ToString ());

		int now_character_id = main_.change_character_.select_character_id;
		SetIconActive (false);
		if( main_.change_character_.GetPlayMotionId(now_character_id)==id ){
			SetIconActive (true);
		}

	}
}
