/*
 * Routes the Escape key, which is the Android back key, to the handler on top of a per-scene stack
 * of delegates. Callers Push a handler when a screen opens and Pop it when it closes. on_back adds
 * to or removes from the top entry only. Each scene load clears the stack, seeds it with null and
 * disables the component, so Update does nothing until something enables it again.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Androidのバックキーのイベント処理!!
/// </summary>
public class AndroidBackKey : MonoBehaviour
{
	// 現在のシーン用のスタック
	private Stack<Action> back_stack_ = new Stack<System.Action>();

	/// <summary>
	/// バックキーイベントのハンドラー追加.
	/// </summary>
	public event System.Action on_back {
		// Both accessors replace only the top entry, so a handler added here joins the current top
		// level and never reaches the levels below it.
		add {back_stack_.Push(back_stack_.Pop() + value);}
		remove {back_stack_.Push(back_stack_.Pop() - value);}
	}

	// イベントを発射!!
	public void OnBackKeyEvent() {
		if (back_stack_.Count == 0) return;

		// Only the top entry runs; lower entries wait until Pop removes the ones above them.
		Action action = back_stack_.Peek();
		if (action != null) {
			action();
		}
	}

	// ハンドラを登録
	public void Push(Action back) {
		back_stack_.Push(back);
	}

	// ハンドラを削除
	public System.Action Pop() {
		return this.back_stack_.Pop();
	}

	// スタックのカウント返す
	public int stack_count { get { return this.back_stack_.Count; } }

	// シーン読み込みが終了したとき.
	private void OnSceneLoaded(UnityEngine.SceneManagement.Scene scene, UnityEngine.SceneManagement.LoadSceneMode mode) {
		// 次のシーンに行くときはスタックをクリアしておく.
		back_stack_.Clear();
		// The null entry gives on_back a top to combine with. OnBackKeyEvent skips it, so with
		// only this entry the back key does nothing.
		back_stack_.Push(null);	// nullも入れておく.
		this.enabled = false;	// バックキーも切っておく.
	}

	// フレーム更新.
	void Update() {
		// Androidのバックキーが押されなかったら
		if (Input.GetKeyDown(KeyCode.Escape) == false) {
			return;
		}

		ButtonSystem button_sys = GameSystem.instance.button_system;
		// タッチの入力が禁止されているときはバックキーも食べちゃう.
		if (button_sys.state == ButtonState.Lock || button_sys.state == ButtonState.Tutorial || GameSystem.instance.tutorial_system.is_newbie_tutorial == true) {
			return;
		}

		// イベントディスパッチャを発火
		this.OnBackKeyEvent();
	}

	// 生成された時.
	void Awake() {
		UnityEngine.SceneManagement.SceneManager.sceneLoaded += OnSceneLoaded;
	}

	// 消されるとき.
	void OnDestroy() {
		UnityEngine.SceneManagement.SceneManager.sceneLoaded -= OnSceneLoaded;
	}
}
