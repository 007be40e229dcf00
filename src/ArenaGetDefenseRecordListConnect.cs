/*
 * Fetches the defense record list and moves to "Success" or "Failed". When ArenaMain's
 * debug_offline flag is set, it fills in dummy record data instead of sending a request and
 * reports success on the next frame. Online, it shows the loading animation, polls the request
 * each frame and stops the animation before either transition.
 */
using UnityEngine;
using System.Collections;

//-----------------------------------------------------------------------------------------------------------
// 防衛戦績リスト取得.
//-----------------------------------------------------------------------------------------------------------
public class ArenaGetDefenseRecordListConnect : MenuPrefabBase
{
	private ArenaMain main_;
	private ArenaSystem arena_system_;
	private arenaGetDefenseRecordListAPI listAPI_ = new arenaGetDefenseRecordListAPI ();

	//------------------------------------------------------------
	// 初期化.
	//------------------------------------------------------------
	// 初期化.
	public override void Init ()
	{
		// パラメータ参照.
		GameObject obj = GameObject.Find ("ArenaMain");
		main_ = obj.GetComponent<ArenaMain> ();
		arena_system_ = GameSystem.instance.data_system.arena_system;

		// The offline branch never starts the loading animation, so it has no animation to stop.
		if (!main_.debug_offline) {
			// アニメーション開始.
			main_.PlayLoadingAnim ();

			// リスト取得.
			StartCoroutine (listCoroutine ());
		} else {
			arena_system_.DummyRecordData ();

			StartCoroutine (DummyCoroutine ());
		}

	}

	IEnumerator DummyCoroutine ()
	{
		// Yielding one frame means the transition happens after Init has returned, not inside it.
		yield return null;

		NextState ("Success");

	}

	IEnumerator listCoroutine ()
	{
		// アクセス.
		listAPI_.Request ();

		// 待機.
		while (true) {
			if (listAPI_.is_end == true) {
				break;
			}
			yield return null;
		}
		// The error flag is checked only after is_end, and the animation is stopped before
		// "Failed" so it does not keep running.
		if (listAPI_.is_error == true) {
			// リトライポップアップ.
			main_.StopLoadingAnim ();
			NextState ("Failed");
			yield break;
		}

		
		// アニメーション停止.
		main_.StopLoadingAnim ();

		// TOPへ.
		NextState ("Success");
	}

}
