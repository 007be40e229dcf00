/*
 * Retire confirmation popup. On spawn it collapses to zero height and picks localized texts based
 * on the scene and the battle type. The OK and back buttons invoke the optional callbacks
 * ok_call_back_ and no_call_back_, and the hardware back key acts like the back button with a
 * sound.
 */
using UnityEngine;
using System;

public class RetirePopup : PopupBase
{
	public Action ok_call_back_;
	public Action no_call_back_;

	[SerializeField]
	LocalizeUILabel localize_header_text_ = null;
	[SerializeField]
	LocalizeUILabel localize_popup_text_ = null;
	[SerializeField]
	LocalizeUILabel localize_yes_button_text_ = null;
	[SerializeField]
	LocalizeUILabel localize_no_button_text_ = null;

	protected override void OnSpawned()
	{
		transform.localScale = new Vector3( 1.0f, 0.0f, 1.0f );
		SetDisplayData();
	}

	void SetDisplayData()
	{
		localize_header_text_.Key = "retire_title";
		
		// By scene
		if (GameSystem.instance.scene_ctrl.current_scene.name_ == "Adventure") {
			localize_popup_text_.Key = "retire_confirm";
		} else {
			switch(GameSystem.instance.data_system.battle_data_system.battle_type)
			        {
			case BattleDataSystem.BATTLE_TYPE.NORMAL:
					localize_popup_text_.Key = "retire_mission";
					localize_yes_button_text_.Key = "retire_title";
					localize_no_button_text_.Key = "retire_return_battle";
					break;
			case BattleDataSystem.BATTLE_TYPE.ARENA:
					// Arena sets only the body text, so its button labels keep their existing
					// keys.
					localize_popup_text_.Key = "arena_retire";
					break;
			case BattleDataSystem.BATTLE_TYPE.SPEED_RUN:
					localize_popup_text_.Key = "retire_speedrun";
					localize_yes_button_text_.Key = "retire_title";
					localize_no_button_text_.Key = "retire_return_battle";
					break;
			default:
					localize_popup_text_.Key = "retire_confirm";
					localize_yes_button_text_.Key = "retire_title";
					localize_no_button_text_.Key = "retire_return_battle"; 
					break;
			}
		}
	}

	void PushOkButton()
	{
		if( ok_call_back_ != null ){
			ok_call_back_();
		}
	}

	void PushBackButton()
	{
		if( no_call_back_ != null ){
			no_call_back_();
		}
	}

    protected override void OnBackKey()
	{
        // The back key plays the cancel sound and then behaves exactly like the back button.
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0003");

        PushBackButton();
	}

	protected override void OnDespawned()
	{
		base.OnDespawned();

		// Despawning marks the popup closed and collapses it again, so the next spawn starts from
		// the same state.
		is_open = false;
		transform.localScale = new Vector3(1f, 0f, 1f);
	}
}
