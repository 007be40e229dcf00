/*
 * Photo menu: enabling it finds CharacterViewMain and switches the character manager to picture
 * mode, and PushBack restores normal mode before going to the "Back" state. Save prompts chain a
 * confirmation popup into a completion popup through OpenWindow, which waits for an open popup to
 * close first. DisplayButton and HideButton switch between the two photo buttons and the
 * full-screen tap area.
 */
using UnityEngine;
using System.Runtime.InteropServices;

public class MenuViewDressMenuController : MenuPrefabBase
{
	[SerializeField]
	GameObject picture_end_button_;
	[SerializeField]
	GameObject picture_button_;
	[SerializeField]
	GameObject tap_area_;

	PopupSystem popup;

	CharacterViewMain main_;

	void Start()
	{
		// Unity calls OnEnable before Start, so main_ is already set here.
		main_.mode_character_manager.SetPicture();
		popup = GameSystem.instance.popup_system;

	}

	/// <summary>
	/// These bind to functions linked into the native player build.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void _ImageToAlbum(string path);
	[DllImport("__Internal")]
	private static extern void _PlaySystemShutterSound();

	void OnEnable()
	{
		main_ = GameObject.Find("CharacterViewMain").GetComponent<CharacterViewMain>();
		main_.mode_character_manager.SetPicture();
	}

	public void PushBack()
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0003", false);
		main_.mode_character_manager.SetNormal();
		NextState("Back");
	}

	private void SaveButtonEvent()
	{
		PopupParam param = new PopupParam();
		param.popup_mode_ = PopupMode.Select;
		param.header_fixed_text_ = "写真の保存";
		param.popup_fixed_text_ = "写真を保存しますか？";
		param.no_call_back_ = () =>
		{
			SaveCancelEvent();
		};
		param.ok_call_back_ = () =>
		{
			OKButtonEvent();
		};

		OpenWindow(param);
	}

	private void SaveCancelEvent()
	{
		popup.Close();
	}
	private void OKButtonEvent()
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

		if (popup.is_popup_open)
		{
			popup.Close(() =>
			{
				popup.OpenWindow();
			});
		}
		else
		{
			popup.OpenWindow();
		}
	}

	private void ChangeUIActive(bool flag)
	{
		picture_end_button_.SetActive(flag);
		picture_button_.SetActive(flag);
	}

	public void DisplayButton()
	{
		if (picture_end_button_.activeInHierarchy == false)
		{
			picture_button_.SetActive(true);
			picture_end_button_.SetActive(true);
			tap_area_.SetActive(false);
		}
	}

	public void HideButton()
	{
		// Flips both buttons to the opposite of the end button's current state while always
		// enabling the tap area.
		bool flag = picture_end_button_.activeInHierarchy;

		picture_button_.SetActive(!flag);
		picture_end_button_.SetActive(!flag);


		tap_area_.SetActive(true);
	}
}
