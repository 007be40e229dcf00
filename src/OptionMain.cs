/*
 * Runs the options menu. Start creates the "Option" pool tag and hooks up prefab creation. It
 * stops the loading tips and keeps the back key disabled until the tips finish. The back key then
 * advances the state machine. Ending the menu despawns option objects and saves settings. Any
 * created prefab that has an OptionDefaultButton is wired to reset the BGM, SE and voice sliders.
 */
using UnityEngine;
using System.Collections;

public class OptionMain : MenuMainBase 
{
	OptionDefaultButton default_button_;

	protected override void Start()
	{
		base.Start();

		GameSystem.instance.pool_system.CreateTag("Option");
		prefab_manager_.SetCallBack(new CreatePrefabCallBack(OnPrefabMake));

		GameSystem.instance.loading_tips_ctrl.stop();

		var back_key = GameSystem.instance.button_system.back_key;
		// The back key stays disabled here and is enabled only in WaitTipsLoading, after the tips
		// stop playing.
		back_key.enabled = false;

		StartCoroutine(WaitTipsLoading());
    }

    private System.Collections.IEnumerator WaitTipsLoading()
    {
        while (true)
        {
            if (!(GameSystem.instance.loading_tips_ctrl.is_play))
            {
                break;
            }
            yield return null;
        }

		var button_system = GameSystem.instance.button_system;
		button_system.back_key.enabled = true;
		// The handler pushed here is popped again in OnBackKey, which also disables the key so a
		// second press cannot fire.
		button_system.back_key.Push(OnBackKey);
		button_system.state = ButtonState.Normal;
    }

	void OnBackKey()
	{
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0003");

		var bs = GameSystem.instance.button_system;
		state_manager_.main_state_controller.NextCallback("BackButton");
        bs.back_key.Pop();
		bs.back_key.enabled = false;
	}

	protected override void EndCallBack()
	{
		base.EndCallBack();
		// Settings are saved once, on leaving the menu, not on every slider change.
		GameSystem.instance.pool_system.DespawnAll("Option");
		GameSystem.instance.data_system.SaveParam();
	}

	public void OnPrefabMake( GameObject obj)
	{
		default_button_ = obj.GetComponent<OptionDefaultButton>();

		if (default_button_ != null)
		{
			default_button_.SetCallBack(OnDefault);
		}
	}

	public void OnDefault()
	{
		prefab_manager_.GetPrefab("BGMBar").GetComponent<OptionVolume>().SetDefault();
		prefab_manager_.GetPrefab("SEBar").GetComponent<OptionVolume>().SetDefault();
		prefab_manager_.GetPrefab("VoiceBar").GetComponent<OptionVolume>().SetDefault();
	}
}
