/*
 * Shows the per-floor speedrun score breakdown by filling six point displays from the speedrun
 * result data and counting them up together. Start hides the panel and disables the skip collider.
 * open or Init reveal both, play runs the count-up, stop forces every display to finish, and close
 * hides the panel again. Callers follow progress by polling is_open, is_close, is_play and
 * is_stop.
 */
using System.Collections;
using UnityEngine;

public class SpeedrunFloorResultCtrl : MonoBehaviour
{
  public delegate void Callback();

  /// <summary>
  /// is_open_ and is_close_ are only ever set to true here, by open and close. They report that the
  /// call has happened, not the current visibility.
  /// </summary>
  private bool is_open_;
  public bool is_open { get { return is_open_; } }
  private bool is_close_;
  public bool is_close { get { return is_close_; } }
  /// <summary>
  /// True from the start of playCoroutine until 2.5 seconds after its count-up loop exits.
  /// </summary>
  private bool is_play_;
  public bool is_play { get { return is_play_; } }
  /// <summary>
  /// Set to false and back to true within one call of stop, so a poller normally only sees true
  /// after stop has run.
  /// </summary>
  private bool is_stop_;
  public bool is_stop { get { return is_stop_; } }
  private Callback end_callback_;
  public Callback end_callback { get { return end_callback_; } set { end_callback_ = value; } }

  [SerializeField]
  private GameObject body_;
  [SerializeField]
  private BoxCollider skip_colider_;
  [SerializeField]
  private SpeedrunResultSkip result_skip_;
  public SpeedrunResultSkip result_skip { get { return result_skip_; } }
  [SerializeField]
  private SpeedrunResultFloorPoint floor_clear_reward_;
  public SpeedrunResultFloorPoint floor_clear_reward { get { return floor_clear_reward_; } }
  [SerializeField]
  private SpeedrunResultFloorPoint roulette_bonus_;
  [SerializeField]
  private SpeedrunResultFloorPoint speed_clear_bonus_;
  [SerializeField]
  private SpeedrunResultFloorPoint chain_bonus_;
  [SerializeField]
  private SpeedrunResultFloorPoint total_damage_bonus_;
  [SerializeField]
  private SpeedrunResultFloorPoint total_point_;

  // Use this for initialization
  void Start()
  {
    body_.SetActive(false);
    skip_colider_.enabled = false;
  }

  private IEnumerator playCoroutine( int in_frame )
  {
    is_play_ = true;

    GameSystem game_system = GameSystem.instance;

    // Every display counts from 0 up to its total from result_data over in_frame frames. The three
    // bonus rows also receive a 0 start and a raw count (player turns, chains, attack damage) as
    // extra arguments.
    floor_clear_reward_.Init(0, game_system.data_system.speedrun_system.result_data.get_point, in_frame, true);
    roulette_bonus_.Init(0, game_system.data_system.speedrun_system.result_data.chain_speedrun_point, in_frame, true);
    speed_clear_bonus_.Init(0, game_system.data_system.speedrun_system.result_data.speed_bonus, in_frame, true, 0, game_system.data_system.speedrun_system.result_data.total_player_turn_count);
    chain_bonus_.Init(0, game_system.data_system.speedrun_system.result_data.chain_bonus, in_frame, true, 0, game_system.data_system.speedrun_system.result_data.total_chain_count);
    total_damage_bonus_.Init(0, game_system.data_system.speedrun_system.result_data.damage_bonus, in_frame, true, 0, game_system.data_system.speedrun_system.result_data.total_player_attack_damage);
    total_point_.Init(0, game_system.data_system.speedrun_system.result_data.all_speedrun_point, in_frame, true);

    // All six start in the same frame, so they animate in parallel rather than one after another.
    floor_clear_reward_.play(in_frame);

    roulette_bonus_.play(in_frame);

    speed_clear_bonus_.play(in_frame);

    chain_bonus_.play(in_frame);

    total_damage_bonus_.play(in_frame);

    total_point_.play(in_frame);

    // Polled once per frame: the loop keeps waiting only while all six displays report is_play,
    // and exits on the first frame any one of them reports false.
    while (true)
    {
      bool is_end = true;

      if (floor_clear_reward_.is_play
        && roulette_bonus_.is_play
        && speed_clear_bonus_.is_play
        && chain_bonus_.is_play
        && total_damage_bonus_.is_play
        && total_point_.is_play
      )
      {
        is_end = false;
      }

      if (is_end)
      {
        break;
      }

      yield return null;
    }

    // Holds the finished breakdown on screen for 2.5 seconds before is_play drops to false.
    yield return new WaitForSeconds(2.5f);

    is_play_ = false;

    yield return null;
  }

  private IEnumerator stopCoroutine()
  {
    is_stop_ = false;

    // These calls run before the coroutine's first yield, so StartCoroutine executes them
    // synchronously and is_stop is already true when stop() returns.
    floor_clear_reward_.stop();
    roulette_bonus_.stop();
    speed_clear_bonus_.stop();
    chain_bonus_.stop();
    total_damage_bonus_.stop();
    total_point_.stop();

    is_stop_ = true;

    yield return null;
  }

  /// <summary>
  /// 開くアニメーションを開始
  /// </summary>
  public void open()
  {
    body_.SetActive(true);
    skip_colider_.enabled = true;

    is_open_ = true;
  }

  /// <summary>
  /// 閉じるアニメーションを開始
  /// </summary>
  public void close()
  {
    // Only the body is hidden; the skip collider enabled by open or Init stays enabled.
    body_.SetActive(false);

    is_close_ = true;
  }

  /// <summary>
  /// 表示
  /// </summary>
  public void play( int in_frame )
  {
    StartCoroutine(playCoroutine(in_frame));
  }

  /// <summary>
  /// 強制終了
  /// </summary>
  public void stop()
  {
    StartCoroutine(stopCoroutine());
  }

  /// <summary>
  /// Does the same as open without setting is_open.
  /// </summary>
  public void Init()
  {
    body_.SetActive(true);
    skip_colider_.enabled = true;
  }
}
