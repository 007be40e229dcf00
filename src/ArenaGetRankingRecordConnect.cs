/*
 * Requests the player's ranking record and moves the menu state to "Success" or "Failed". In
 * offline debug mode it skips the request and the loading fade and reports success one frame
 * later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaGetRankingRecordConnect : MenuPrefabBase {
	private ArenaMain main_;

	private arenaGetRankingRecordAPI listAPI_ = new arenaGetRankingRecordAPI();

//----------------------------------------------------------------
//メソッド定義
//----------------------------------------------------------------

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init() {
		GameObject mainObj = GameObject.Find("ArenaMain");
		main_ = mainObj.GetComponent<ArenaMain>();

		if(!main_.debug_offline) {
			main_.PlayLoadingAnim();
			StartCoroutine(listCoroutine());
		} else {
			StartCoroutine(DummyCoroutine());
		}
	}

	/// <summary>
	/// Waits one frame before reporting success, so the state change does not happen inside Init.
	/// </summary>
	IEnumerator DummyCoroutine() {
		yield return null;

		NextState("Success");
		yield break;
	}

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
