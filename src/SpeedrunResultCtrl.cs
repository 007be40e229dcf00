/*
 * Owns the result screen's transition animation and exposes its floor, dungeon and title
 * sub-controllers. change plays the TransAnimation, keeps is_change true until it ends, then fires
 * change_callback once. SetAnimationBase and SetReturnMoveParam adjust that animation before it is
 * played.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 走破結果表示関係の管理
/// </summary>
public class SpeedrunResultCtrl : MonoBehaviour
{
  public delegate void Callback();

  private bool is_change_;
  public bool is_change { get { return is_change_; } }
  private Callback change_callback_;
  public Callback change_callback { get { return change_callback_; } set { change_callback_ = value; } }
  [SerializeField]
  private GameObject body_;
  [SerializeField]
  private SpeedrunFloorResultCtrl floor_result_ctrl_;
  public SpeedrunFloorResultCtrl floor_result_ctrl { get { return floor_result_ctrl_; } }
  [SerializeField]
  private SpeedrunDungeonResultCtrl dungeon_result_ctrl_;
  public SpeedrunDungeonResultCtrl dungeon_result_ctrl { get { return dungeon_result_ctrl_; } }
  [SerializeField]
  private SpeedrunResultTitleCtrl result_title_ctrl_;
  public SpeedrunResultTitleCtrl result_title_ctrl { get { return result_title_ctrl_; } }
  [SerializeField]
  private TransAnimation trans_anime_;

  void Start()
  {
    // Hidden until Init activates it.
    body_.SetActive(false);
  }

  private IEnumerator changeCoroutine()
  {
    is_change_ = true;

    trans_anime_.play();

    while (true)
    {
      if (trans_anime_.isEnd())
      {
        break;
      }

      yield return null;
    }

    is_change_ = false;

    // The callback is one-shot: it is cleared after running, so each change() needs a fresh
    // assignment to notify again. With none set, the transition simply ends.
    if (change_callback_ != null)
    {
      change_callback_();
      change_callback_ = null;
    }

    yield return null;
  }

  /// <summary>
  /// アニメーションの基準座標を設定
  /// </summary>
  public void SetAnimationBase(Vector3 new_position)
  {
    trans_anime_.base_trans = new_position;
  }

  public void SetReturnMoveParam()
  {
    // Doubles whatever value is currently set, so the effect compounds: two calls give four times
    // the original movement.
    trans_anime_.param_move = trans_anime_.param_move * 2.0f;
  }

  /// <summary>
  /// 画面切り替え
  /// </summary>
  public void change()
  {
    StartCoroutine(changeCoroutine());
  }

  /// <summary>
  /// 表示を有効化
  /// </summary>
  public void Init()
  {
    body_.SetActive(true);
  }
}
