/*
 * Requests the arena top info, with the loading fade shown while it runs, and moves the menu state
 * to "Success" or "Failed". There is no offline branch, so the request is always sent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaGetTopInfoConnect : MenuPrefabBase {
	private ArenaMain main_;

	private arenaGetTopInfoAPI listAPI_ = new arenaGetTopInfoAPI();

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init() {
		GameObject mainObj = GameObject.Find("ArenaMain");
		main_ = mainObj.GetComponent<ArenaMain>();

		main_.PlayLoadingAnim();
		StartCoroutine(listCoroutine());
	}

	private IEnumerator listCoroutine() {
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
