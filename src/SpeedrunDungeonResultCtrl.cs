/*
 * Wraps ResultGetReward in a panel that slides in and out with a TransAnimation. open, close, play
 * and stop each start a coroutine and report completion through is_open, is_close, is_play and
 * is_stop, which callers poll. Init prepares the reward and shows the panel, and play runs the
 * reward sequence; unlike ResultGetReward.is_play, is_play here turns true only once that sequence
 * has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpeedrunDungeonResultCtrl : MonoBehaviour
{
	public delegate void Callback();

	bool is_open_ = false;
	bool is_close_ = false;
	bool is_play_ = false;
	bool is_stop_ = false;
	Callback play_callback_;

	[SerializeField] GameObject body_;
	[SerializeField] BoxCollider skip_colider_;
	[SerializeField] TransAnimation trans_anime_;
	[SerializeField] ResultGetReward result_reward_;

	public bool is_open
	{
		get
		{
			return is_open_;
		}
	}

	public bool is_close
	{
		get
		{
			return is_close_;
		}
	}

	public bool is_play
	{
		get
		{
			return is_play_;
		}
	}

	public bool is_stop
	{
		get
		{
			return is_stop_;
		}
	}

	public Callback play_callback
	{
		get
		{
			return play_callback_;
		}
		set
		{
			play_callback_ = value;
		}
	}

	public ResultGetReward result_reward
	{
		get
		{
			return result_reward_;
		}
	}

	void Start()
	{
		body_.SetActive(false);
		skip_colider_.enabled = false;
	}

	/// <summary>
	/// The skip collider stays off during the slide-in and is enabled only when it ends.
	/// </summary>
	IEnumerator openCoroutine()
	{
		is_open_ = false;
		body_.SetActive(true);

		trans_anime_.reset();
		trans_anime_.play();

		while (true)
		{
			if (trans_anime_.isEnd())
			{
				break;
			}

			yield return null;
		}

		skip_colider_.enabled = true;
		is_open_ = true;

		yield return null;
	}

	/// <summary>
	/// Disables skip first, runs the slide backwards from its end pose and hides the body when it
	/// finishes.
	/// </summary>
	IEnumerator closeCoroutine()
	{
		is_close_ = false;

		skip_colider_.enabled = false;

		trans_anime_.resetEnd();
		trans_anime_.reverse();

		while (true)
		{
			if (trans_anime_.isEnd())
			{
				break;
			}

			yield return null;
		}

		body_.SetActive(false);

		is_close_ = true;

		yield return null;
	}

	IEnumerator playCoroutine(int in_frame)
	{
		is_play_ = false;

		result_reward_.play();

		while (true)
		{
			if (!result_reward_.is_play)
			{
				break;
			}

			yield return null;
		}

		is_play_ = true;

		yield return null;
	}

	IEnumerator stopCoroutine()
	{
		is_stop_ = false;

		result_reward.stop();

		is_stop_ = true;

		yield return null;
	}

	public void open()
	{
		StartCoroutine(openCoroutine());
	}

	public void close()
	{
		StartCoroutine(closeCoroutine());
	}

	public void play(int in_frame)
	{
		StartCoroutine(playCoroutine(in_frame));
	}

	public void stop()
	{
		StartCoroutine(stopCoroutine());
	}

	/// <summary>
	/// Must come before play, since it builds the reward's drop icons.
	/// </summary>
	public void Init()
	{
		result_reward_.Init();

		body_.SetActive(true);
		skip_colider_.enabled = true;
	}
}
