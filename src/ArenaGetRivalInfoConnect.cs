/*
 * Requests the selected opponent's rival info for the user id held in ArenaSystem.select_enemy_id.
 * Unlike the other connectors it does not change menu state. Callers poll IsConnect until it turns
 * false and then read IsSuccess. In offline debug mode only connect_ is cleared after one frame,
 * so IsSuccess stays false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaGetRivalInfoConnect : MenuPrefabBase {
	private ArenaMain main_;
	private ArenaSystem arena_system_;
	private int opponent_user_id_;
	private bool connect_ = false;
	private bool success_ = false;

	private arenaGetRivalInfoAPI listAPI_ = new arenaGetRivalInfoAPI();

//----------------------------------------------------------------
//メソッド定義
//----------------------------------------------------------------

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init() {
		GameObject mainObj = GameObject.Find("ArenaMain");
		main_ = mainObj.GetComponent<ArenaMain>();				
		arena_system_ = GameSystem.instance.data_system.arena_system;

		connect_ = true;
		success_ = false;

		if(!main_.debug_offline) {
			main_.PlayLoadingAnim();
			// The id is copied at Init, so changing the selection later does not affect this
			// request.
			opponent_user_id_ = arena_system_.select_enemy_id;
			StartCoroutine(listCoroutine());
		} else {
			arena_system_.DummyRewardData();
			StartCoroutine(DummyCoroutine());
		}
	}

	IEnumerator DummyCoroutine() {
		yield return null;

		connect_ = false;
		yield break;
	}

	IEnumerator listCoroutine() {
		listAPI_.Request(opponent_user_id_);
		while (true) {
			if (listAPI_.is_end) break;
			yield return null;
		}

		// On error success_ stays false and no state is sent, so the caller must check IsSuccess
		// itself.
		if (listAPI_.is_error) {
			main_.StopLoadingAnim();
			connect_ = false;
			success_ = false;
			yield break;
		}

		main_.StopLoadingAnim();
		connect_ = false;
		success_ = true;

		yield break;
	}

	public bool IsConnect() {
		return connect_;
	}

	public bool IsSuccess() {
		return success_;
	}
}
