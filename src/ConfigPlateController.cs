/*
 * Links the saved user settings to four option plates. On Awake it pushes each stored flag into
 * its plate as index 0 or 1, or as the quality enum value. When the popup closes, it reads the
 * plates back into the settings and saves them. In scenes named Battle or Quest, the quality plate
 * is hidden and skipped on save.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ConfigPlateController : MonoBehaviour
{
	[SerializeField]
	Transform	sound_plate_;

	enum OptionHandles
	{
		wait_time = 0,
		battle_motion,
		battle_talk,
		image_quality,

		option_max,
	}

	[SerializeField]
	List<ConfigPlate>	plate_list_;

	DataSystem data_system_;

	List<string> battle_seane_name_list = new List<string>{
		"Battle",
		"Quest"
	};


	public void Awake()
	{
		SetButtonActive();
	}

	public void CloseCallBack()
	{
		SaveConfig();
	}

	// プレートの初期設定値からセーブ
	void SaveConfig()
	{
		// 基本情報
		UserParam user_data = data_system_.user_param;

		// フラグ情報
		user_data.show_battle_wait_time = Convert.ToBoolean( plate_list_[0].GetEnterConfigID() );	// 戦闘のウエイトを表示するか
		// Inverted: plate index 1 means motions are shown, so it stores skip as false, and index 0
		// stores true.
		user_data.skip_battle_motion = !Convert.ToBoolean( plate_list_[1].GetEnterConfigID() );		// モーション飛ばすか
		user_data.show_battle_talk = Convert.ToBoolean( plate_list_[2].GetEnterConfigID() );		// トーク飛ばすか

		// Quality is written and applied only outside battle scenes, matching the plate that
		// SetButtonActive hides there.
		if (battle_seane_name_list.Contains( GameSystem.instance.scene_ctrl.current_scene.name_ ) == false) {
			user_data.image_quality = (ImageQuality)plate_list_[3].GetEnterConfigID();
			GameSystem.instance.SetQuality(user_data.image_quality);
		}

		data_system_.SaveParam();
	}

	// ボタンのアクティブ化処理
	void SetButtonActive()
	{
		// Cached here so SaveConfig, which runs later from CloseCallBack, can use it.
		data_system_ = GameSystem.instance.data_system;
		
		// 基本情報
		UserParam user_data = data_system_.user_param;
		
		// フラグ情報
		plate_list_[(int)OptionHandles.wait_time].SetHandleFlag( Convert.ToInt32( user_data.show_battle_wait_time ) );	// 戦闘のウエイトを表示するか
		plate_list_[(int)OptionHandles.battle_motion].SetHandleFlag( Convert.ToInt32( !user_data.skip_battle_motion ) );	// モーション飛ばすか
		plate_list_[(int)OptionHandles.battle_talk].SetHandleFlag( Convert.ToInt32( user_data.show_battle_talk ) );		// トーク飛ばすか

		if (battle_seane_name_list.Contains( GameSystem.instance.scene_ctrl.current_scene.name_ ) == false) {
			plate_list_[(int)OptionHandles.image_quality].SetHandleFlag( (int)user_data.image_quality );					// 画像の品質
		} else {
			plate_list_[(int)OptionHandles.image_quality].gameObject.SetActive(false);
			// Moves the sound plate up 100 units to fill the space left by the hidden quality
			// plate.
			sound_plate_.localPosition += Vector3.up * 100.0f;
		}
	}

	public void OnDestroy()
	{
		// Reactivates the quality plate that SetButtonActive may have hidden.
		plate_list_[(int)OptionHandles.image_quality].gameObject.SetActive(true);
	}
}
