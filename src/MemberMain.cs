/*
 * Runs the member list screen. Initialize blocks buttons and fetches all characters. It builds the
 * list only when the request succeeds and MemberAtlas is set, and otherwise hides the view-mode
 * button. It can jump back to the page saved when the profile was opened. It then fades in,
 * unlocks input, registers the back key handler and notifies the tutorial script.
 */
using UnityEngine;
using System;
using System.Collections;

using System.Collections.Generic;

using WebClient.API.character;
using Common.UI;

public class MemberMain : MemberBase<MemberMain> 
{
	
	[Space(10)]
	public MemberListManager memberListManager;
	[SerializeField] private Common.UI.ButtonMessage memberToViewButton;
	public  UIAtlas MemberAtlas;
	
	protected override IEnumerator Initialize()
	{
		GameSystem.instance.button_system.state = ButtonState.Off;
	
		bool listBuilt = false;
		yield return StartCoroutine(CharaDataRequestCoroutine((bool success) =>
			{
				listBuilt = success;
				if (!success)
					memberToViewButton.gameObject.SetActive(false);
			}));
		// Members stay untouchable until the fade-in has finished.
		memberListManager.SetMemberColliderActive(false);
	
		if (GameSystem.instance.data_system.menu_system.isProfileBack)
		{
			GameSystem.instance.data_system.menu_system.isProfileBack = false;
			yield return null;
			// The jump happens only when the list was built, because GroupTransformList is
			// assigned in InstantiateMembers and JumpIndex indexes into it.
			if (listBuilt)
				memberListManager.JumpIndex(GameSystem.instance.data_system.menu_system.MemberGroupIndex);
			yield return new WaitForSeconds(0.2f);
		}
		
		GameSystem.instance.data_system.menu_system.MemberGroupIndex = 0;
		
		yield return StartCoroutine(FadeIn());
		
		memberListManager.SetMemberColliderActive(true);
	
		ButtonSystem button_system = GameSystem.instance.button_system;
		button_system.back_key.enabled = true;
		button_system.back_key.Push(OnBackKey);
		button_system.state = ButtonState.Normal;
	
		// Lua側へ組み立てが完了したことを通知 
		GameSystem.instance.tutorial_system.Call_OnCommunicationEnded("MemberMain_Loading_Ended");
	}

  void OnBackKey()
  {
    GameSystem.instance.sound_ctrl.PlaySE("se_co_0003");
    ButtonSystem system = GameSystem.instance.button_system;
    
    // Also removes the handler that Initialize pushed and disables the back key.
    this.state_manager_.main_state_controller.NextCallback("BackButton");  
    system.back_key.Pop();
    system.back_key.enabled = false;
  }

  IEnumerator CharaDataRequestCoroutine(Action<bool> callback)
  {
    getCharacterListResponse success_ = null;
    WebClient.API.ErrorClass failure_ = null;

    getAllCharacterListAPI api = new getAllCharacterListAPI ();
    api.on_succeeded += (getCharacterListResponse res_success) => 
    {
      success_ = res_success;
      return;
    };
    api.on_failed += (WebClient.API.ErrorClass res_failure) => 
    {
      failure_ = res_failure;
      return;
    };
    api.Request ();
    {while (!(success_ != null || failure_ != null)) { yield return new WaitForEndOfFrame(); }};

    if (success_ != null)
    {
      // Each MemberController takes its badge sprites from MemberAtlas. Without the atlas, the
      // list is not built and the callback reports failure.
      if (MemberAtlas != null)
      {
        this.memberListManager.SetMemberInfo(success_.character_data);
        this.memberListManager.InstantiateMembers();
        
        ButtonSetting(memberToViewButton,MemberAtlas,"member_button_icon_admiration_png");

        
        callback(true);
      }
      else
      {
        callback(false);
      }
      
    }
    else if (failure_ != null)
    {
      Debug.Log("CharaDataRequest Error : " + (failure_ == null ? "null" : failure_.message));
      callback(false);
    }
    else
    {
      Debug.Log("CharaDataRequest Error : Unknown");
      callback(false);
    }
  }

  public override void OnPush(GameObject sender)
  {

    // The sender is matched by GameObject name, so renaming the button in the scene stops this
    // path.
    if (sender.name == "MemberToViewModeButton")
    {
      GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");
      NextScene("Menu_ViewCharacter");
    }
    
  }
}
