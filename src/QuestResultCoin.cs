/*
 * Single-counter form of the quest result display, used here for coins. Init sets the title from
 * the text manager and primes a CountAnimation to count from now to now plus add. play runs a
 * coroutine that starts the counter and keeps is_play true until it stops, cancelling any earlier
 * run first, and stop cancels both.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class QuestResultCoin : MonoBehaviour
{
	public class Param
	{
		public int now;
		public int add;
	}

	private bool is_play_;
	private IEnumerator playEnumerator_;

	[SerializeField]
	private UILabel label_title_;

	[SerializeField]
	private CountAnimation label_num_;

	public bool is_play
	{
		get
		{
			return is_play_;
		}
	}

	public void Init(Param in_param, int in_frame)
	{
        GameSystem game_system = GameSystem.instance;
		label_title_.text = game_system.text_manager.GetTextData("coin").text;

		int value = in_param.now;
		int value_add = in_param.add;
		label_num_.now = value;
		// With now 500 and add 120, the counter's end is 620.
		label_num_.end = value + value_add;
		label_num_.frame = in_frame;
		label_num_.format = "#,0";
		label_num_.init();
	}

	// 再生
	public void play(int in_frame)
	{
		stopCoroutine();

		playEnumerator_ = playCoroutine(in_frame);
		StartCoroutine(playEnumerator_);
	}

	// 停止
	public void stop()
	{
		stopCoroutine();
		is_play_ = false;

		label_num_.stop();
	}

	private void stopCoroutine()
	{
		if (playEnumerator_ != null)
		{
			StopCoroutine(playEnumerator_);
			playEnumerator_ = null;
		}
	}

	//-------------------------------------------------
	// スタンプコルーチン
	//-------------------------------------------------
	private IEnumerator playCoroutine(int in_frame)
	{
		is_play_ = true;

		label_num_.frame = in_frame;
		label_num_.play();

		while (true)
		{
			if (!label_num_.is_play)
			{
				break;
			}

			yield return null;
		}

		is_play_ = false;

		yield return null;
	}
}
