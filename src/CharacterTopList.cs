/*
 * Routes a tap on a character top-screen button to a menu state, choosing the state from the
 * serialized kind_. Taps are acted on only while the shared button system is in Window state, and
 * the status case also moves it to Popup first. At Start, a button set to the present kind has its
 * collider disabled and its sprite tinted grey.
 */
using UnityEngine;
using System.Collections;

public class CharacterTopList : MonoBehaviour {
	private enum HomeCharacterTopList {
		kStatus,
		kChangeEquipment,
		kPresent,
	}

	[SerializeField]
	private HomeCharacterTopList kind_ = 0;
	[SerializeField]
	private MenuPrefabBase menu_base_ = null;

	private bool first = false;

	private void Start() {
		NotActivePresentButton();
	}

	public void PushButton() {
		if( GameSystem.instance.button_system.isButtonState( ButtonState.Window ) ) {
			switch( kind_ ) {
			case CharacterTopList.HomeCharacterTopList.kStatus:
				GameSystem.instance.button_system.state = ButtonState.Popup;
				menu_base_.NextState( "Status" );
				StartCoroutine( GetStatusWindow() );
				break;

			case CharacterTopList.HomeCharacterTopList.kChangeEquipment:
				menu_base_.NextState( "ChangeEquipment" );
				break;

			case CharacterTopList.HomeCharacterTopList.kPresent:
				menu_base_.NextState( "Present" );
				break;

			default:
				break;
			}
		}
	}

	//プレゼント機能が未実装のため、ボタンを押せないようにする。
	private void NotActivePresentButton() {
		if( kind_ == CharacterTopList.HomeCharacterTopList.kPresent ) {
			//ボタンを押せないようにする。
			GetComponent<BoxCollider>().enabled = false;

			//押せないように薄くしておく。
			GetComponent<UISprite>().color = Color.gray;
		}
	}

	/// <summary>
	/// The 0.1 second wait runs only on the first call; after that, first stays true and the
	/// coroutine ends at once.
	/// </summary>
	private IEnumerator GetStatusWindow() {
		if( first == false ) {
			yield return new WaitForSeconds(0.1f);
			first = true;
		}
	}

	/// <summary>
	/// Restores Window state so PushButton accepts taps again, then backs the menu out of
	/// DetailWindow.
	/// </summary>
	private void CloseWindow( GameObject obj ) {
		GameSystem.instance.button_system.state = ButtonState.Window;
		menu_base_.BackState( "DetailWindow" );
	}
}
