/*
 * Result panel for a boss arena battle, driven by BossArenaResultStateCtrl through public flags.
 * init picks the win or lose title from the stored battle result, and open shows the body and sets
 * is_open. push sets is_push, which the state controller waits on, and close sets is_close. Each
 * flag is set before its coroutine's first yield, and StartCoroutine runs that far at once, so the
 * flag is already true when open or close returns.
 */
using System.Collections;
using UnityEngine;

public class BossArenaResultCtrl : MonoBehaviour {
    private bool is_open_ = false;
    public bool is_open { get { return is_open_; } }
    private bool is_close_ = false;
    public bool is_close { get { return is_close_; } }
    private bool is_push_ = false;
    public bool is_push { get { return is_push_; } }

    private Transform back_ground_tr_ = null;
    public Transform back_ground_tr { get { return back_ground_tr_; } set { back_ground_tr_ = value; } }

    [SerializeField]
    private GameObject body_ = null;
    [SerializeField]
    private ScaleAnimation scale_anime_ = null;

    [SerializeField]
    private GameObject title_win_obj_ = null;
    [SerializeField]
    private GameObject title_lose_obj_ = null;

    void Start() {
        // The body stays hidden until open is called.
        body_.SetActive(false);
    }
    

    private IEnumerator openCoroutine() {
        is_open_ = false;
        // Clears any push made before opening, so only a push after open ends the state
        // controller's wait.
        is_push_ = false;
        body_.SetActive(true);
        is_open_ = true;
        yield return null;
    }

    private IEnumerator closeCoroutine() {
        is_close_ = false;
        is_close_ = true;
        yield return null;
    }

    public void open() {
        StartCoroutine(openCoroutine());
    }

    public void close() {
        StartCoroutine(closeCoroutine());
    }

    public void push() {
        is_push_ = true;
    }

    public void init() {
        GameSystem game_system = GameSystem.instance;
        BattleDataSystem.BattleResult battle_result = game_system.data_system.battle_data_system.battle_result;


        // Only kCLEAR counts as a win; kNONE, kRETIRE, kDEADPARTY and any other value show the
        // lose title.
        bool is_win = true;
        switch (battle_result.result)
        {
        case BattleDataSystem.BATTLE_RESULT.kNONE:
            is_win = false;
            break;
        case BattleDataSystem.BATTLE_RESULT.kCLEAR:
            is_win = true;
            break;
        case BattleDataSystem.BATTLE_RESULT.kRETIRE:
            is_win = false;
            break;
        case BattleDataSystem.BATTLE_RESULT.kDEADPARTY:
            is_win = false;
            break;
        default:
            is_win = false;
            break;
        }

        if(is_win) {
            title_win_obj_.SetActive(true);
            title_lose_obj_.SetActive(false);
        }else {
            title_lose_obj_.SetActive(true);
            title_win_obj_.SetActive(false);
        }

    }
}
