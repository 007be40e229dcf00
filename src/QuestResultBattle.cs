/*
 * Drives the battle part of a quest result screen, where three counters for damage, hits and over
 * count roll from a start value up to that value plus an increment. Init fills the title labels
 * from the text manager and primes each CountAnimation with start, end, frame count and format.
 * play then runs one coroutine that starts all three counters and keeps is_play true until every
 * counter is idle. stop cancels the coroutine and the counters at once. Init has to run before
 * play, because play only resets the frame count.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class QuestResultBattle : MonoBehaviour
{
	/// <summary>
	/// Start values and increments for the three counters; each counter ends at its value plus its
	/// matching _add field, e.g. damage 1200 with damage_add 300 ends at 1500.
	/// </summary>
	public class Param
	{
		public int damage;
		public int damage_add;
		public int hit;
		public int hit_add;
		public int over;
		public int over_add;
	}

	/// <summary>
	/// True from the first step of playCoroutine until all three counters stop, or until stop is
	/// called.
	/// </summary>
	private bool is_play_;
	/// <summary>
	/// Handle of the running coroutine, kept so a later play or stop can cancel it; null when none
	/// is running.
	/// </summary>
	private IEnumerator playEnumerator_;

	[SerializeField]
	private UILabel label_damage_title_;
	[SerializeField]
	private UILabel label_hit_title_;
	[SerializeField]
	private UILabel label_hit_unit_;
	[SerializeField]
	private UILabel label_over_title_;

	[SerializeField]
	private CountAnimation label_damage_num_;
	[SerializeField]
	private CountAnimation label_hit_num_;
	[SerializeField]
	private CountAnimation label_over_num_;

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
		label_damage_title_.text = game_system.text_manager.GetTextData("damage_num").text;
		label_hit_title_.text = game_system.text_manager.GetTextData("hit_num").text;
		label_hit_unit_.text = game_system.text_manager.GetTextData("hit_unit").text;
		label_over_title_.text = game_system.text_manager.GetTextData("over_num").text;

		int value = in_param.damage;
		int value_add = in_param.damage_add;
		label_damage_num_.now = value;
		label_damage_num_.end = value + value_add;
		label_damage_num_.frame = in_frame;
		// "#,0" groups thousands, so 12345 shows as 12,345.
		label_damage_num_.format = "#,0";
		label_damage_num_.init();

		value = in_param.hit;
		value_add = in_param.hit_add;
		label_hit_num_.now = value;
		label_hit_num_.end = value + value_add;
		label_hit_num_.frame = in_frame;
		label_hit_num_.format = "#,0";
		label_hit_num_.init();

		value = in_param.over;
		value_add = in_param.over_add;
		label_over_num_.now = value;
		label_over_num_.end = value + value_add;
		label_over_num_.frame = in_frame;
		label_over_num_.format = "#,0";
		label_over_num_.init();
	}

	// 再生
	public void play(int in_frame)
	{
		// Cancelling first means a repeated play restarts the counters instead of running two
		// coroutines side by side.
		stopCoroutine();

		playEnumerator_ = playCoroutine(in_frame);
		StartCoroutine(playEnumerator_);
	}

	// 停止
	public void stop()
	{
		stopCoroutine();
		is_play_ = false;

		label_damage_num_.stop();
		label_hit_num_.stop();
		label_over_num_.stop();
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

		label_damage_num_.frame = in_frame;
		label_hit_num_.frame = in_frame;
		label_over_num_.frame = in_frame;

		label_damage_num_.play();
		label_hit_num_.play();
		label_over_num_.play();

		while (true)
		{
			// Checked once per frame; the loop ends only when none of the three counters is still
			// playing.
			if (!label_damage_num_.is_play &&
				!label_hit_num_.is_play &&
				!label_over_num_.is_play)
			{
				break;
			}

			yield return null;
		}

		is_play_ = false;

		yield return null;
	}
}
