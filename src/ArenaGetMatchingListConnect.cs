/*
 * Fetches the PvP matching list. Init finds ArenaMain, starts its loading animation and runs a
 * coroutine that sends the request and waits for it frame by frame. The animation is stopped on
 * both outcomes, then the state moves to "Failed" or "Success".
 */
using UnityEngine;
using System.Collections;

//-----------------------------------------------------------------------------------------------------------
// マッチングリスト取得.
//-----------------------------------------------------------------------------------------------------------
public class ArenaGetMatchingListConnect : MenuPrefabBase
{
	private ArenaMain main_;
	private arenaGetMatchingListAPI listAPI_ = new arenaGetMatchingListAPI();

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
			// This loop yields once per frame until the request reports it has ended.
			if (listAPI_.is_end == true) {
				break;
			}
			yield return null;
		}
		// On error, the "Failed" state is entered and the coroutine exits without reaching the
		// success path.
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
