/*
 * Requests the arena reward brackets and moves the menu state to "Success" or "Failed". Offline,
 * it fills ArenaSystem with the generated reward list instead and reports success a frame later,
 * without showing the loading fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaGetRewardInfoConnect : MenuPrefabBase {
	private ArenaMain main_;
	private ArenaSystem arena_system_;

	private arenaGetRewardInfoAPI listAPI_ = new arenaGetRewardInfoAPI();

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

		if(!main_.debug_offline) {
			main_.PlayLoadingAnim();
			StartCoroutine(listCoroutine());
		} else {
			// Builds the 15 generated brackets so the reward screen has data without a server.
			arena_system_.DummyRewardData();
			StartCoroutine(DummyCoroutine());
		}
	}

	IEnumerator DummyCoroutine() {
		yield return null;

		NextState("Success");
		yield break;
	}

	/// <summary>
	/// The loading fade shown in Init is stopped on both branches, which also restores button
	/// input.
	/// </summary>
	IEnumerator listCoroutine() {
		listAPI_.Request();
		while (true) {
			if(listAPI_.is_end) break;
			yield return null;
		}

		if(listAPI_.is_error) {
			main_.StopLoadingAnim();
			NextState("Failed");
			yield break;
		}
		
		main_.StopLoadingAnim();
		NextState("Success");

		yield break;
	}
}
