/*
 * Reads Input.touches on each frame and turns them into events. With one finger, a Began touch
 * raises OnTouch, movement raises OnDragStart once and then OnDrag with the frame's delta, and a
 * release within TAP_TIME_ raises OnTap. With two fingers, it raises OnDoubleFinger with the mean
 * delta and OnPinchIO with the change in finger distance. Each event is invoked only when it has
 * subscribers, and a frame with no fingers clears the drag state.
 */
using UnityEngine;
using System.Collections.Generic;

public class ViewController : MonoBehaviour
{
  /// <summary>
  /// In seconds: a single touch released sooner than this counts as a tap, even if it was dragged.
  /// </summary>
  private const float  TAP_TIME_ = 0.2f;// この時間あればタップになるよね.
  bool   isDragged;// ドラッグしているかどうか
  float  current_tap_time;// タップされたときから利用する加算値.
  /// <summary>
  /// The finger distance from the previous two-finger frame, used to measure how much the pinch
  /// changed.
  /// </summary>
  float  m_Interval;// 2本指の間の距離.
  Vector2     tapStartPosition;// タップされた時のスクリーン位置.

  public delegate void OnTapEventHandler(Vector2 touchPosition);// タッチだかタップだか

  public delegate void OnDragEventHandler(Vector2 deltaMovement);
  public delegate void OnPinchIOEventHandler(float distance);
  public delegate void OnDFingerEventHandler(Vector2 deltaMovement);

//============================================

  private OnTapEventHandler on_touch_;
  public event OnTapEventHandler OnTouch
  {
    add    { on_touch_ += value; }
    remove { on_touch_ -= value; }
  }
//============================================

  event OnTapEventHandler on_tap_;
  public event OnTapEventHandler OnTap
  {
    add    { on_tap_ += value; }
    remove { on_tap_ -= value; }
  }
//============================================

  // ドラッグの開始点を取る.
  event OnDragEventHandler on_drag_start_;
  public event OnDragEventHandler OnDragStart
  {
    add    { on_drag_start_ += value; }
    remove { on_drag_start_ -= value; }
  }

  // ドラッグの移動量
  event OnDragEventHandler on_drag_;
  public event OnDragEventHandler OnDrag
  {
    add    { on_drag_ += value; }
    remove { on_drag_ -= value; }
  }
//============================================

  // ピンチによる距離.  イン,アウトの値が取れる.
  event OnPinchIOEventHandler on_pinch_io_;
  public event OnPinchIOEventHandler OnPinchIO
  {
    add    { on_pinch_io_ += value; }
    remove { on_pinch_io_ -= value; }
  }
//============================================

  // 2本指でのドラッグ. 指の移動を取る.
  event OnDFingerEventHandler on_double_finger_;
  public event OnDFingerEventHandler OnDoubleFinger
  {
    add    { on_double_finger_ += value; }
    remove { on_double_finger_ -= value; }
  }
//============================================




  // 現在画面に映っているタッチ情報.
  public List<Touch> touchList { get; private set; }

  void Update()
  {
    UpdateTouch();
  }

  /// <summary>
  /// Touch情報処理
  /// </summary>
  void UpdateTouch()
  {
    // Replaced with a new list on each frame, so readers of touchList see only this frame's
    // touches.
    this.touchList = GetTouchList();

    if (this.touchList.Count == 0)
    {
      this.isDragged = false;
    }
    else 
    {
      // Three or more fingers fall through and raise nothing.
      if (this.touchList.Count == 1)
      {
        if (this.touchList[0].phase == TouchPhase.Began)// タッチスタート
        {
          this.current_tap_time = 0;// 0に初期化.
          this.tapStartPosition = this.touchList[0].position;
          this.Touch(this.touchList[0].position);// タッチ
        }
        else if (this.touchList[0].phase == TouchPhase.Moved)// ドラッグ
        {
          if (!isDragged)
          {
            // tapStartPosition holds the Began position, so listeners get where the finger first
            // landed, not where movement was detected.
            this.DragStart(tapStartPosition);// ドラッグの開始点を取る.
          }
          this.isDragged = true;

          this.Drag(this.touchList[0].deltaPosition);
        }
        else if (this.touchList[0].phase == TouchPhase.Ended)// タッチ終了時
        {
          if (this.current_tap_time < TAP_TIME_)// 時間内だったらタップ
            this.Tap(this.touchList[0].position);// タップ

          this.isDragged = false;
        }
        // This is added on every single-finger frame, including Stationary ones. Because the Ended
        // check runs first, it sees the time from the Began frame up to the frame before release.
        this.current_tap_time += RealTime.deltaTime;// 加算
      }
      else if (this.touchList.Count == 2)// タップが２つの場合
      {
        // When either finger has just landed, the baseline is reset to the current distance, so
        // the first pinch value is 0 rather than a jump from an old distance.
        if (this.touchList[0].phase == TouchPhase.Began ||
            this.touchList[1].phase == TouchPhase.Began)
        {
          this.m_Interval = Vector2.Distance(this.touchList[0].position, this.touchList[1].position);// 距離算出.

        }
        
        float now = Vector2.Distance(this.touchList[0].position, this.touchList[1].position);// 距離算出.

        // This is the mean of the two deltas, so (10,0) and (20,4) give (15,2).
        this.DoubleFingerDrag((this.touchList[0].deltaPosition + this.touchList[1].deltaPosition)/2.0f);

        // The value is positive when the fingers spread and negative when they close; 300 px apart
        // last frame and 320 now gives 20.
        this.PinchInOut(now - this.m_Interval);

        this.m_Interval = now;
      }
    }
  }

  /// <summary>
  /// タッチ時呼び出し.
  /// </summary>
  /// <param name="touchPosition"></param>
  void Touch(Vector2 touchPosition)
  {
    if (this.on_touch_ != null) { this.on_touch_(touchPosition); }// タッチされている間取り続ける.
  }


  /// <summary>
  /// 短いタッチをタップと判断してイベント呼び出し.
  /// </summary>
  /// <param name="touchPosition"></param>
  void Tap(Vector2 touchPosition)
  {
    if (this.on_tap_ != null) { this.on_tap_(touchPosition); }
  }

  /// <summary>
  /// ドラッグ開始時
  /// </summary>
  /// <param name="dragStartPosition"></param>
  void DragStart(Vector2 dragStartPosition)
  {
    if (this.on_drag_start_ != null) { this.on_drag_start_(dragStartPosition); }
  }

  /// <summary>
  /// ドラッグ中
  /// </summary>
  /// <param name="deltaMovement"></param>
  void Drag(Vector2 deltaMovement)
  {
    if (this.on_drag_ != null) { this.on_drag_(deltaMovement); }
  }

  /// <summary>
  /// 2点の指の距離イン、物がアウト.
  /// </summary>
  /// <param name="distance"></param>
  void PinchInOut(float distance)
  {
    if (this.on_pinch_io_ != null) { this.on_pinch_io_(distance); }
  }

  /// <summary>
  /// 2点指のドラッグの位置.
  /// </summary>
  /// <param name="deltaMovement"></param>
  void DoubleFingerDrag(Vector2 deltaMovement)
  {
    if (this.on_double_finger_ != null) { this.on_double_finger_(deltaMovement);}
  }

  /// <summary>
  /// 画面中のタップ情報
  /// </summary>
  /// <returns></returns>
  public List<Touch> GetTouchList()
  {
    // Returns a new list on each call, so the touchList of one frame is never the list of another.
    List<Touch> tmp = new List<Touch>();
    tmp.AddRange(Input.touches);

    return tmp;
  }
}
