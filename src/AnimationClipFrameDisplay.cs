/*
 * Shows on a label how many frames have passed since ClipStart reset the counter, which goes up by
 * one on each Update.
 */
using UnityEngine;

/// <summary>
/// クリップ再生後からフレームのカウントを刻んで表示する.
/// </summary>
public class AnimationClipFrameDisplay : MonoBehaviour
{
  [SerializeField]
  UILabel Frame_Text_;

  int frame_;

  public void ClipStart()
  {
    frame_ = 0;
  }

  void Update()
  {
    this.Frame_Text_.text = string.Format("ClipFrame: {0}", frame_++);// クリップ生成されてからフレームをカウントして出力.
  }
}
