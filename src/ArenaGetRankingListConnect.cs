/*
 * Fetches one page of the arena ranking from the server and moves the menu state machine to
 * "Success" or "Failed". Init picks one of two requests from ArenaSystem's search mode: by rank,
 * or by offset. Both ask for 50 rows. The loading fade plays during the request. IsConnect and
 * IsSuccess let callers poll the outcome, and need_reload marks that fresh data arrived.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaGetRankingListConnect : MenuPrefabBase {
	/// <summary>
	/// Row count sent with both requests; ArenaSystem also stops converting ranking rows at 50.
	/// </summary>
	private const int RANKING_VIEW_WIDTH = 50;	// ランキング表示数

	private ArenaMain main_;
	private ArenaSystem arena_system_;
	private bool connect_ = false;
	private bool success_ = false;
	/// <summary>
	/// Set to true only after a successful fetch; this class never clears it.
	/// </summary>
	private bool need_reload_ = false;

	private arenaGetRankingListAPI listAPI_ = new arenaGetRankingListAPI();
	private arenaGetRankingListOffsetAPI listOffsetAPI_ = new arenaGetRankingListOffsetAPI();

//----------------------------------------------------------------
//メソッド定義
//----------------------------------------------------------------
	public bool need_reload {
		get {
			return need_reload_;
		}
		set {
			need_reload_ = value;
		}
	}

	/// <summary>
	/// 初期化
	/// </summary>
	public override void Init() {
		GameObject mainObj = GameObject.Find("ArenaMain");
		main_ = mainObj.GetComponent<ArenaMain>();
		arena_system_ = GameSystem.instance.data_system.arena_system;
		// ArenaSystem decides the mode; ConvGetTopInfoData sets it to false when choosing the
		// first search rank.
		bool is_offset = arena_system_.ranking_search_mode_offset;

		connect_ = true;
		success_ = false;
		main_.PlayLoadingAnim();

		if (is_offset) {
			StartCoroutine(listOffsetCoroutine());
		} else {
			StartCoroutine(listCoroutine());
		}
	}

	IEnumerator listCoroutine() {
		listAPI_.Request(arena_system_.select_search_rank, RANKING_VIEW_WIDTH);
		// Polls the request each frame; connect_ stays true until is_end is reported.
		while (true) {
			if (listAPI_.is_end) break;
			yield return null;
		}

		if (listAPI_.is_error) {
			main_.StopLoadingAnim();
			connect_ = false;
			success_ = false;
			NextState("Failed");
			yield break;
		}

		main_.StopLoadingAnim();
		connect_ = false;
		success_ = true;
		// Only the success path raises the reload flag, so a failed request leaves any earlier
		// value unchanged.
		need_reload_ = true;
		NextState("Success");

		yield break;
	}

	IEnumerator listOffsetCoroutine() {
		listOffsetAPI_.Request(arena_system_.select_search_offset, RANKING_VIEW_WIDTH);
		while (true) {
			if (listOffsetAPI_.is_end) break;
			yield return null;
		}

		if (listOffsetAPI_.is_error) {
			main_.StopLoadingAnim();
			connect_ = false;
			success_ = false;
			NextState("Failed");
			yield break;
		}

		main_.StopLoadingAnim();
		connect_ = false;
		success_ = true;
		need_reload_ = true;
		NextState("Success");

		yield break;
	}

	public bool IsConnect() {
		return connect_;
	}

	public bool IsSuccess() {
		return success_;
	}
}
