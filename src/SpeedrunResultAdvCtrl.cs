/*
 * Runs the short character scene on the speedrun result screen. A figure slides in, a message
 * window opens and plays a line chosen from the result type, and the skip button becomes usable
 * once the text has finished. Init must run first, because it spawns the fade, message window,
 * message button and figure from the SpeedrunResult pool and parents them under
 * SpeedrunResultMain's containers. StartResultADV then drives AnimationCoroutine, which hands off
 * to EndAnimation to raise is_end, and Close reverses the sequence and raises is_close when done.
 */
using System.Collections;
using UnityEngine;

public class SpeedrunResultAdvCtrl : MonoBehaviour
{
  [SerializeField]
  private GameObject body_;
  [SerializeField]
  private Transform parent_;
  [SerializeField]
  private Transform prefab_message_window_;
  [SerializeField]
  private Transform prefab_figure_;
  [SerializeField]
  private Transform prefab_popup_fade_;
  [SerializeField]
  private Transform prefab_message_button_;
  [SerializeField]
  private SpeedrunResultSkip result_skip_;
  public SpeedrunResultSkip result_skip { get { return result_skip_; } }
  private Transform popup_fade_trans_;
  private FigureCtrl figure_object_ctrl_;
  public FigureCtrl figure_object_ctrl { set { figure_object_ctrl_ = value; } get { return figure_object_ctrl_; } }
  private MessageButton message_button_;
  private MessageObj message_object_ctrl_;
  public MessageObj message_object_ctrl { set { message_object_ctrl_ = value; } get { return message_object_ctrl_; } }
  private TransAnimation figure_animation_;
  /// <summary>
  /// Keeps its previous value (initially empty) when none of the three branches in StartResultADV
  /// applies, for example a clear whose mission_id is not 0.
  /// </summary>
  public string text_ = string.Empty;
  private bool is_end_;
  public bool is_end //!< 常闇終了
  {
    set
    {
      is_end_ = value;
    }
    get
    {
      return is_end_;
    }
  }
  private bool is_close_;
  public bool is_close { get { return is_close_; } }

  public void StartResultADV()
  {
    GameSystem game_system = GameSystem.instance;

    // Reset here so a caller polling is_end waits for this run's message rather than seeing a
    // previous run's true.
    is_end_ = false;

    body_.SetActive(true);

    if (game_system.data_system.speedrun_system.result_type_ == SpeedrunResultType.Return)
    {
      text_ = "ここは安全に帰還するのですね。\nよい判断だと思います。\n次回は先のフロアを目指しましょう！";
    }
    else if (game_system.data_system.speedrun_system.result_type_ == SpeedrunResultType.Retire)
    {
      text_ = "残念だったわね。\n獲得した追憶の結晶を持ち帰りたい時は、\n無理せず帰還をするのをオススメするわ！";
    }
    else if (game_system.data_system.quest_data_system.mission_id == 0)
    {
      text_ = "おめでとうございます！\nこのエリアをクリアしたんですね！\n次のエリアも頑張ってくださいね！";
    }

    // AnimationCoroutine waits on is_load before playing the figure animation, so the load may
    // finish in a later frame.
    figure_object_ctrl_.load("data/figure/", "figure_1001");

    StartCoroutine(AnimationCoroutine());
  }

  private IEnumerator AnimationCoroutine()
  {
    // The text is set before any waiting, so it is in place before the window opens.
    message_object_ctrl_.setMessage(text_);

    while (true)
    {
      if (figure_object_ctrl_.is_load)
      {
        break;
      }

      yield return null;
    }

    figure_animation_.play();

    while (true)
    {
      if (figure_animation_.isEnd())
      {
        break;
      }

      yield return null;
    }

    while (true)
    {
      // open() is called every frame until it returns true, so it must tolerate repeated calls
      // while the window is opening.
      if (message_object_ctrl_.open())
      {
        break;
      }

      yield return null;
    }

    message_object_ctrl_.setNamePlate("しるべ", 0);

    message_object_ctrl_.play(message_button_);

    // EndAnimation runs alongside the wait below; it, not this coroutine, enables the skip button
    // and sets is_end once the message stops playing.
    StartCoroutine(EndAnimation());

    while (true)
    {
      if(message_object_ctrl_.is_message_end)
      {
        break;
      }

      yield return null;
    }
  }

  private IEnumerator EndAnimation()
  {
    while (true)
    {
      if (!message_object_ctrl_.is_play)
      {
        result_skip_.enabled = true;

        is_end_ = true;

        break;
      }

      yield return null;
    }
  }

  public void Close()
  {
    StartCoroutine(CloseAnimation());
  }

  private IEnumerator CloseAnimation()
  {
    // Cleared first so a caller polling is_close sees false for the whole reverse sequence.
    is_close_ = false;

    while (true)
    {
      if (message_object_ctrl_.close())
      {
        break;
      }

      yield return null;
    }

    // The figure's slide-in is reversed only after close() has reported the message window closed.
    figure_animation_.reverse();

    while (true)
    {
      if (figure_animation_.isEnd())
      {
        break;
      }

      yield return null;
    }

    // Hides the fade by scale only; Init sets it back to one.
    popup_fade_trans_.localScale = Vector3.zero;
    is_close_ = true;
  }

  public void Init(SpeedrunResultMain main)
  {
    PoolSystem pool_system = GameSystem.instance.pool_system;

    figure_animation_ = main.adv_figure_parent;

    // The skip button stays disabled until EndAnimation re-enables it after the message.
    result_skip_.enabled = false;
    body_.SetActive(false);

    popup_fade_trans_ = pool_system.Spawn("SpeedrunResult", prefab_popup_fade_, Vector3.zero);
    popup_fade_trans_.parent = parent_;
    popup_fade_trans_.localPosition = Vector3.zero;
    popup_fade_trans_.localScale = Vector3.one;
    // Depth 100 draws the fade panel above panels with a lower depth.
    popup_fade_trans_.GetComponent<UIPanel>().depth = 100;

    message_object_ctrl_ = pool_system.Spawn("SpeedrunResult", prefab_message_window_, Vector3.zero).GetComponent<MessageObj>();
    message_object_ctrl_.transform.parent = main.bottom.transform;
    message_object_ctrl_.transform.localPosition = Vector3.zero;
    message_object_ctrl_.transform.localScale = Vector3.one;

    message_button_ = pool_system.Spawn("SpeedrunResult", prefab_message_button_, Vector3.zero).GetComponent<MessageButton>();
    message_button_.transform.parent = main.UICenter.transform;
    message_button_.transform.localPosition = Vector3.zero;
    // The message button starts at zero scale, so it is invisible until something scales it up.
    message_button_.transform.localScale = Vector3.zero;

    figure_object_ctrl_ = pool_system.Spawn("SpeedrunResult", prefab_figure_, Vector3.zero).GetComponent<FigureCtrl>();
    // Parenting the figure under figure_animation_ makes the slide animation move the figure with
    // it.
    figure_object_ctrl_.transform.parent = figure_animation_.transform;
    figure_object_ctrl_.transform.localPosition = Vector3.zero;
    figure_object_ctrl_.transform.localScale = Vector3.one;
    // Both roots point at the figure's own GameObject.
    figure_object_ctrl_.rootMain = figure_object_ctrl_.gameObject;
    figure_object_ctrl_.rootSub = figure_object_ctrl_.gameObject;
  }
}
