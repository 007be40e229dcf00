/*
 * Fetches the arena boss list. Init finds ArenaMain, starts its loading animation and launches a
 * coroutine that sends the request and waits for it. The loading animation is stopped on both
 * outcomes, then the state moves to "Failed" on error or to "Success" otherwise.
 */
using UnityEngine;
using System.Collections;

//-----------------------------------------------------------------------------------------------------------
// ボスリスト取得.
//-----------------------------------------------------------------------------------------------------------
public class ArenaGetBossListConnect : MenuPrefabBase
{
	private ArenaMain main_;
	private arenaGetBossListAPI listAPI_ = new arenaGetBossListAPI();

	//------------------------------------------------------------
	// 初期化.
	//------------------------------------------------------------
	// 初期化.
	public override void Init ()
	{
		// パラメータ参照.
		GameObject obj = GameObject.Find ("ArenaMain");
		main_ = obj.GetComponent<ArenaMain> ();

		
		// アニメーション開始.
		main_.PlayLoadingAnim ();
		
		// リスト取得.
		StartCoroutine (listCoroutine ());
	}

	//------------------------------------------------------------
	// 取得.
	//------------------------------------------------------------

	// アクセス.
	IEnumerator listCoroutine ()
	{
		// アクセス.
		listAPI_.Request ();

		// 待機.
		while (true) {
			// The request is polled once per frame until it reports it has ended.
			if (listAPI_.is_end == true) {
				break;
			}
			yield return null;
		}
		// The error flag is checked only after the request has ended, so a failed request still
		// waits for completion first.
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
