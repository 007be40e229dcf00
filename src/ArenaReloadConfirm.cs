using UnityEngine;
using System.Collections;

/// <summary>
/// Asks before a paid search for new rivals (ArenaPvp's "ReloadRapid" before the free search time,
/// "ReloadBuff" during a win streak, which a free search would end): OK marks the search as paid
/// (ArenaSystem.flg_paid_update, GEM_COST gems) and sends "OK"; without enough gems it sends
/// "Shortage"; No sends "Back".
/// </summary>
public class ArenaReloadConfirm : MonoBehaviour
{
	[SerializeField]
	private MenuPrefabBase menu_base_;

	/// <summary>
	/// The question's text key; the state's prefab names the case.
	/// </summary>
	[SerializeField]
	private string text_key_ = "arena_reload_rapid";

	void OnSpawned()
	{
		StartCoroutine(PopupCoroutine());
	}

	IEnumerator PopupCoroutine()
	{
		// One frame, so the state controller is set before the answer can come.
		yield return null;

		PopupSystem popup_system = GameSystem.instance.popup_system;
		PopupParam param = new PopupParam();
		param.popup_mode_ = PopupMode.Select;
		param.header_text_key_ = "arena_title_pvp";
		param.popup_text_key_ = text_key_;
		param.ok_call_back_ = () => popup_system.Close(PushOkEnd);
		param.no_call_back_ = () =>
		{
			GameSystem.instance.data_system.arena_system.arena_sound_manager.PlaySECancel();
			popup_system.Close(PushNoEnd);
		};
		popup_system.param_ = param;
		popup_system.OpenWindow();
	}

	void PushOkEnd()
	{
		ArenaSystem arena_system = GameSystem.instance.data_system.arena_system;
		arena_system.arena_sound_manager.PlaySESelect();
		if (arena_system.gem < ArenaSystem.GEM_COST)
		{
			menu_base_.NextState("Shortage");
			return;
		}
		arena_system.flg_paid_update = true;
		menu_base_.NextState("OK");
	}

	void PushNoEnd()
	{
		menu_base_.NextState("Back");
	}
}
