/*
 * Fetches the arena matching list. Init looks up ArenaMain and ArenaPvp by name, starts the
 * loading animation and runs a coroutine that sends a paid or free request and waits for it to
 * end. The coroutine then moves the menu to Failed or Success, and the paid flag on the arena
 * system decides which request goes out.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// マッチングリストを取得するクラス
/// </summary>
public class ArenaSetMatchingListConnect : MenuPrefabBase {
	private ArenaMain main_;
	private ArenaPvp pvp_;
	private ArenaSystem arena_system_;
	private arenaSetMatchingListAPI listAPI_ = new arenaSetMatchingListAPI();

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init () {
		// メインクラスを取得する
		GameObject go = GameObject.Find("ArenaMain");
		this.main_ = go.GetComponent<ArenaMain>();

		// PVPクラスを取得する
		GameObject pvpobj = GameObject.Find("ArenaPvp");
		this.pvp_ = pvpobj.GetComponent<ArenaPvp>();

		// システムクラスを取得する
		this.arena_system_ = GameSystem.instance.data_system.arena_system;


		this.main_.PlayLoadingAnim();
		StartCoroutine(listCoroutine());
	}

	private IEnumerator DummyCoroutine(){
		yield return null;
		this.NextState("Success");
	}

	private IEnumerator listCoroutine(){
		bool paid = false;

		// 探しなおすボタンを課金で押していたら、課金通信を呼ぶ
		if(this.arena_system_.flg_paid_update){
			// The paid flag is cleared as soon as the request is sent, even if that request later
			// fails.
			this.listAPI_.Request(1);
			paid = true;
			this.arena_system_.flg_paid_update = false;
		// 無料で押していたら、無料通信を呼ぶ
		}else{
			this.listAPI_.Request(0);
		}

		// Checks each frame until the API reports it has ended.
		while(true){
			if(this.listAPI_.is_end){
				break;
			}
			yield return null;
		}
		
		// エラーのときは処理を止める
		if(this.listAPI_.is_error){
			this.main_.StopLoadingAnim();
			this.NextState("Failed");
			yield break;
		}

		this.main_.StopLoadingAnim();
		
		this.pvp_.enemy_list.Reload();		
		this.arena_system_.last_reload_time = 120L;

		// A free refresh clears the combo. A paid one keeps the combo but deducts GEM_COST gems
		// and sets reload_status.
		if(!paid){
			this.arena_system_.ClearCombo();
		}

		// 対戦相手を探しなおす処理で値段が決まっている場合に消費する
		if(paid){
			this.arena_system_.gem -= ArenaSystem.GEM_COST;
			this.arena_system_.reload_status = true;
		}
		
		this.NextState("Success");
	}
}
