/*
 * Keeps the current ButtonState and decides whether a button that requires a given state may act.
 * Every assignment to state notifies the tutorial system with "ButtonState_" plus the state name.
 * back_key finds the AndroidBackKey on the button manager on first use and caches it.
 */
using UnityEngine;


using System;

//アンドロイド等端末依存処理
[System.Serializable]
public class ButtonSystem
{
	private AndroidBackKey back_key_;

	/// <summary>
	/// ボタンの活性化する条件、しない条件
	/// </summary>
	ButtonState state_ = ButtonState.All;

	/// <summary>
	/// ボタンの活性化する条件、しない条件を取得
	/// </summary>
	public ButtonState state
	{
		get{ return state_; }
		set
		{
			state_ = value;
			// Notifies on every assignment, even when the value does not change.
			GameSystem.instance.tutorial_system.Call_OnCommunicationEnded ("ButtonState_"+state_.ToString());
		}
	}

	/// <summary>
	/// ステートの判定をし、状態を真偽値で返す
	/// </summary>
	/// <param name="in_state">ステートを決める.</param>
	/// <returns>ボタンの状態を返す</returns>
	public bool isButtonState(ButtonState in_state)
	{
		// None blocks everything; otherwise the result is true on an exact match or when either
		// side is All. For example, state_ All with in_state X gives true, while state_ None with
		// in_state All gives false, because the None check comes last.
		bool judge_state = false;

		if (state_ == in_state)
		{
			judge_state = true;
		}

		if (in_state == ButtonState.All)
		{
			judge_state = true;
		}

		if (state_ == ButtonState.All)
		{
			judge_state = true;
		}

		if (state_ == ButtonState.None)
		{
			judge_state = false;
		}

		return judge_state;
	}

	/// <summary>
	/// アンドロイド等各プラットフォームでの戻る実行クラスの取得
	/// </summary>
	/// <returns>戻るコンポーネント</returns>
	public AndroidBackKey back_key
	{
		get
		{
			// The first access fetches the component and stores it in back_key_; later accesses
			// return the cached value.
			return back_key_ ?? GetBackKeyComponent();
		}
	}

	/// <summary>
	/// アンドロイド戻る実行クラス取得
	/// </summary>
	/// <returns>戻るコンポーネント</returns>
	private AndroidBackKey GetBackKeyComponent()
	{
		return back_key_ = GameSystem.instance.button_manager.GetComponent<AndroidBackKey> ();
	}
}
