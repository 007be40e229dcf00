/*
 * Drives the top-level result window. Start hides the body; open shows it, and close and push only
 * raise flags. Because open and close run as coroutines, callers poll is_open, is_close and
 * is_push each frame rather than relying on the call returning. init reads the battle result and
 * shows exactly one of the win or lose titles.
 */
using System.Collections;
using UnityEngine;

public class ArenaResultCtrl : MonoBehaviour
{
	/// <summary>
	/// Completion flags polled by the result state; each is cleared when its action starts again.
	/// </summary>
	private bool is_open_ = false;
	private bool is_close_ = false;
	private bool is_push_ = false;
	// プレハブの配置用Transform
	private Transform back_ground_tr_;
	[SerializeField]
	private GameObject body_;
	[SerializeField]
	private ScaleAnimation scale_anime_;
	[SerializeField]
	private GameObject title_win_obj_ = null;
	[SerializeField]
	private GameObject title_lose_obj_ = null;

	public bool is_open
	{
		get { return is_open_; }
	}

	public bool is_close
	{
		get { return is_close_; }
	}

	public bool is_push
	{
		get { return is_push_; }
	}

	public Transform back_ground_tr
	{
		get { return back_ground_tr_; }
		set { back_ground_tr_ = value; }
	}

	// Use this for initialization
	void Start()
	{
		// The window stays hidden until open is called.
		body_.SetActive(false);
	}

	private IEnumerator openCoroutine()
	{
		is_open_ = false;
		// Clearing is_push here drops any push made before the window opened.
		is_push_ = false;
		body_.SetActive(true);

		is_open_ = true;
		yield return null;
	}

	private IEnumerator closeCoroutine()
	{
		// Close only raises the flag and leaves the body active.
		is_close_ = false;

		is_close_ = true;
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

	public void push()
	{
		is_push_ = true;
	}

	public void init()
	{
		var game_system = GameSystem.instance;
		BattleDataSystem.BattleResult battle_result = game_system.data_system.battle_data_system.battle_result;

		bool win = true;

		// Only kCLEAR counts as a win; every other value, including any unlisted one, shows the
		// lose title.
		switch(battle_result.result)
		{
			case BattleDataSystem.BATTLE_RESULT.kNONE:
				win = false;
				break;
			case BattleDataSystem.BATTLE_RESULT.kCLEAR:
				win = true;
				break;
			case BattleDataSystem.BATTLE_RESULT.kRETIRE:
				win = false;
				break;
			case BattleDataSystem.BATTLE_RESULT.kDEADPARTY:
				win = false;
				break;
			default:
				win = false;
				break;
		}

		// 表示をかえる
		if(win )
		{
			// Each branch enables one title and disables the other, so a reused window never shows
			// both.
			title_win_obj_.SetActive(true);
			title_lose_obj_.SetActive(false);
		}
		else
		{
			title_lose_obj_.SetActive(true);
			title_win_obj_.SetActive(false);
		}
	}
}
