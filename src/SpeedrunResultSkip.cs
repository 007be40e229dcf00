/*
 * Skip button for the result screens that latches a successful press into an is_push flag for the
 * result controllers to poll.
 */
using System.Collections;
using UnityEngine;

public class SpeedrunResultSkip : Common.UI.Button
{
  /// <summary>
  /// Nothing in this class resets it; callers clear it through the setter.
  /// </summary>
  private bool is_push_;
  public bool is_push { get { return is_push_; } set { is_push_ = value; } }

  // Awakeでコンポーネントの取得（途中でGameObjectのアクティブ状態が変更されても対応します）
  public override void Awake()
  {
    base.Awake();
  }

  // Use this for initialization
  public override void Start()
  {
    base.Start();
  }

  // Update is called once per frame
  public override void Update()
  {
    base.Update();
  }

  public override bool push()
  {
    bool check = base.push();

    Debug.Log("SpeedrunResultSkip.push " + check);

    if (check)
    {
      // skipCoroutine sets is_push before its first yield, so the flag is already true when push
      // returns.
      StartCoroutine(skipCoroutine());
    }

    // Cleared on every press, whether or not base.push accepted it.
    is_pressed = false;

    return check;
  }

  private IEnumerator skipCoroutine()
  {
    is_push_ = true;

    yield return null;
  }
}
