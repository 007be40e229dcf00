/*
 * Controls the PvP info plate's appearance. Each public action starts a coroutine and reports
 * completion through a flag that callers poll. open activates the body and plays the
 * TransAnimation forward, while close plays it in reverse and hides the body only once the
 * animation ends. wait(seconds) finishes when push is called or when the time runs out, whichever
 * comes first. play, stop and end only set their flags. Init should run before open so that the
 * body starts hidden and the animation starts from its reset point.
 */
using System.Collections;
using UnityEngine;

public class ArenaResultPvpInfoCtrl : MonoBehaviour
{
	private bool is_push_wait_ = false;
	/// <summary>
	/// Handle to the running timeout coroutine, kept so waitCoroutine can stop it early.
	/// </summary>
	private IEnumerator pushWaitEnumerator_ = null;
	private bool is_open_ = false;
	private bool is_close_ = false;
	private bool is_play_ = false;
	private bool is_wait_ = false;
	private bool is_stop_ = false;
	private bool is_end_ = false;
	private bool is_push_ = false;
	[SerializeField]
	private GameObject body_ = null;
	[SerializeField]
	private TransAnimation trans_anime_ = null;

	public bool is_open
	{
		get { return is_open_; }
	}

	public bool is_close
	{
		get { return is_close_; }
	}

	public bool is_play
	{
		get { return is_play_; }
	}

	public bool is_wait
	{
		get { return is_wait_; }
	}

	public bool is_stop
	{
		get { return is_stop_; }
	}

	public bool is_end
	{
		get { return is_end_; }
	}

	private IEnumerator openCoroutine()
	{
		is_open_ = false;
		body_.SetActive(true);

		trans_anime_.play();
		// Polls the animation each frame until it reports its end.
		while (true) { if (trans_anime_.isEnd()) break; yield return null; }

		is_open_ = true;
		yield return null;
	}

	private IEnumerator closeCoroutine()
	{
		is_close_ = false;

		trans_anime_.reverse();
		while (true) { if (trans_anime_.isEnd()) break; yield return null; }

		// Hides the body only after the reverse animation ends, so the closing motion stays
		// visible.
		body_.SetActive(false);

		is_close_ = true;
		yield return null;
	}

	private IEnumerator playCoroutine()
	{
		is_play_ = false;

		// 再生
		is_play_ = true;

		yield return null;
	}

	/// <summary>
	/// The timer runs as a separate coroutine, so waitCoroutine can check push and timeout in the
	/// same loop. For example, wait(3f) with no push raises is_push_wait_ after 3 seconds.
	/// </summary>
	private IEnumerator pushWaitCoroutine(float in_wait)
	{
		is_push_wait_ = false;

		// 待機
		yield return new WaitForSeconds(in_wait);

		// タイムアウトフラグOn
		is_push_wait_ = true;
	}

	private IEnumerator waitCoroutine(float in_wait)
	{
		is_wait_ = false;
		// A push made before this wait started is discarded.
		is_push_ = false;

		// 入力待機開始
		pushWaitEnumerator_ = pushWaitCoroutine(in_wait);
		StartCoroutine(pushWaitEnumerator_);

		while (true)
		{
			// プッシュ or タイムアウト
			if (is_push_ || is_push_wait_)
			{
				// プッシュフラグのリセット
				is_push_ = false;

				// タイムアウト待ちコルーチンの停止
				if (pushWaitEnumerator_ != null)
				{
					// Stopping the timer after a push keeps it from raising the timeout flag later
					// on.
					StopCoroutine(pushWaitEnumerator_);
					pushWaitEnumerator_ = null;
				}

				// ループ抜け
				break;
			}

			yield return null;
		}

		// 終了
		is_wait_ = true;
		yield return null;
	}

	private IEnumerator stopCoroutine()
	{
		is_stop_ = false;

		// 終了
		is_stop_ = true;

		yield return null;
	}

	private IEnumerator endCoroutine()
	{
		is_end_ = false;

		// 終了
		is_end_ = true;

		yield return null;
	}

	public void Init()
	{
		// Hides the body and resets the animation so that the next open plays from the start.
		body_.SetActive(false);
		trans_anime_.reset();
	}

	public void open()
	{
		StartCoroutine(openCoroutine());
	}

	public void close()
	{
		StartCoroutine(closeCoroutine());
	}

	public void play()
	{
		StartCoroutine(playCoroutine());
	}

	public void wait(float in_wait)
	{
		StartCoroutine(waitCoroutine(in_wait));
	}

	public void stop()
	{
		StartCoroutine(stopCoroutine());
	}

	public void end()
	{
		StartCoroutine(endCoroutine());
	}

	public void push()
	{
		is_push_ = true;
	}
}
