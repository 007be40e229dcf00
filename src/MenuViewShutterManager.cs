/*
 * Runs the character-view camera. The shutter hides the buttons, flashes white, and after 0.3
 * seconds writes ViewImage.png. After another 0.2 seconds it asks through a popup whether to save
 * the picture and brings the buttons back.
 */
using UnityEngine;
using System.Collections;

public class MenuViewShutterManager : MenuPrefabBase
{
    CharacterViewMain main_ = null;

    [SerializeField] MenuFade fade_;
    [SerializeField] GameObject picture_end_button_, picture_button_;
    bool vertical_screen_f_ = false;
	PopupSystem popup;
    void Start()
    {
        // main_ is set in OnEnable, which Unity runs before Start, so it is available here.
        main_.mode_character_manager.SetPicture();
		popup = GameSystem.instance.popup_system;
    }

    void OnEnable()
    {
        main_ = GameObject.Find("CharacterViewMain").GetComponent<CharacterViewMain>();
        main_.mode_character_manager.SetPicture();
    }

    public void PushBack()
    {
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0003");
        main_.mode_character_manager.SetNormal();
        // Back returns the mode manager to normal before leaving the state.
        NextState("Back");
    }

    //カメラウインドウ内シャッターボタン
    public void OnShutter()
    {
        // Both buttons stay hidden until TakePicture finishes, so they do not appear in the
        // screenshot.
        fade_.fade_in(Color.white, 0);
        picture_end_button_.SetActive(false);
        picture_button_.SetActive(false);
        StartCoroutine("TakePicture");
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
    }
    public void OnResetCamera()
    {
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
    }
    IEnumerator TakePicture()
    {
        yield return new WaitForSeconds(0.3f);
        Application.CaptureScreenshot("ViewImage.png");
        Debug.Log("Application.CaptureScreenshot(ViewImage.png);");
        yield return new WaitForSeconds(0.2f);
        SaveButtonEvent();
        picture_end_button_.SetActive(true);
        picture_button_.SetActive(true);
    }
    public void OnRotate()
    {
        // Only flips the flag; nothing shown here reads it.
        if (!vertical_screen_f_)
        {
            vertical_screen_f_ = true;
        }
        else {
            vertical_screen_f_ = false;
        }
    }

    //保存確認
    private void SaveButtonEvent()
    {
		PopupParam param = new PopupParam();
		param.popup_mode_ = PopupMode.Select;
		param.header_fixed_text_ = "写真の保存";
		param.popup_fixed_text_ = "写真を保存しますか？";
		param.no_call_back_ = () => 
		{
			popup.Close();
		};
		// OK replaces the question with a one-button notice that closes on OK.
		param.ok_call_back_ = OKButtonEvent;
		OpenWindow(param);
    }
    void OKButtonEvent()
    {
		PopupParam param = new PopupParam();
		param.popup_mode_ = PopupMode.Normal;
		param.header_fixed_text_ = "写真の保存";
		param.popup_fixed_text_ = "写真は保存されました。";
		param.ok_call_back_ = () =>
		{
			popup.Close();
		};
		OpenWindow(param);
    }

	private void OpenWindow(PopupParam param)
	{
		popup.param_ = param;
		// param_ is replaced first. If a popup is already open, it is closed and the new one opens
		// from the close callback, so the two windows never overlap.
		if (popup.is_popup_open)
		{
			popup.Close(()=>
				{
					popup.OpenWindow();
				});
		}
		else
		{
			popup.OpenWindow();
		}
	}

}
