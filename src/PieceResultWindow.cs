/*
 * Result popup that names the item gained. On spawn it sets the label and plays the open animation
 * with input off. Once the animation finishes, it enables the screen collider and the Popup button
 * state and pushes a back key handler. A screen tap or the back key pops that handler, plays the
 * animation in reverse, restores Normal buttons and moves the menu to PushButton.
 */
using UnityEngine;
using System.Collections;

public class PieceResultWindow : MenuPrefabBase 
{
	[SerializeField]
	private UILabel label_;

	[SerializeField]
	private MenuScaleAnimation anim_;

	[SerializeField]
	private BoxCollider collider_;

	private void OnSpawned()
	{
		collider_.enabled = false;
		GameSystem.instance.button_system.state = ButtonState.Off;
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0006",false);

		GameObject obj = GameObject.Find ("PieceMain");
		PieceMain main = obj.GetComponent<PieceMain> ();
		TextManager text_manager = GameSystem.instance.text_manager;
		label_.text = string.Format(text_manager.GetTextData("piece_synthesis_result").text, Utility.GetName( main.recipe_data_.exchange_item_id_));

		StartCoroutine(OpenPopup());
	}

	private void PushScreenCollider()
	{
		// The back key is disabled and its handler is popped before closing; it is enabled again
		// only after the reverse animation ends.
		GameSystem.instance.button_system.back_key.enabled = false;
		GameSystem.instance.button_system.back_key.Pop();
		collider_.enabled = false;
		StartCoroutine( ClosePopup() );
	}

	private IEnumerator OpenPopup()
	{
		anim_.play();
		while(!anim_.isEnd())
		{
			yield return null;
		}
		GameSystem.instance.button_system.state = ButtonState.Popup;
		collider_.enabled = true;
		GameSystem.instance.button_system.back_key.enabled = true;
		GameSystem.instance.button_system.back_key.Push(PushScreenCollider);
	}

	private IEnumerator ClosePopup()
	{
		anim_.reverse();
		while(!anim_.isEnd())
		{
			yield return null;
		}
		GameSystem.instance.button_system.back_key.enabled = true;
		GameSystem.instance.button_system.state = ButtonState.Normal;
		NextState("PushButton");
	}
}
