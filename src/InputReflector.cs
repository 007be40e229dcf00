/*
 * Copies text typed on a NativeKeyboard into a UILabel. Initialize subscribes ReflectLabel to the
 * keyboard's end-of-input event, and CallKeyboard opens the keyboard with the label's current
 * text. The result can be stripped of spaces and cut to max_length_.
 */
using System;
using UnityEngine;

/// <summary>
/// 入力情報をUILabelに反映する.
/// </summary>
public class InputReflector : MonoBehaviour
{
  public UILabel target_;
  public NativeKeyboard keyboard_;
  [Header("反映時に空白を除去する.")]
  public bool trim_space_;
  [Header("ラベル反映する際の文字列の最大長. 0で無制限.")]
  public int max_length_;

  void Start() { Initialize(); }

  public void Initialize()
  {
    if (CheckComponentReference())
      keyboard_.on_end_input_ += ReflectLabel;
  }

  public void CallKeyboard()
  {
    if (CheckComponentReference())
      keyboard_.BeginInput(target_.text);
  }

  void ReflectLabel(string determined)
  {
    string reflecting_string = determined;
    if (trim_space_)
      reflecting_string = determined.Replace(" ", string.Empty).Replace("　", string.Empty);

    if (max_length_ > 0 && reflecting_string.Length > max_length_)
      target_.text = reflecting_string.Substring(0, max_length_);
    else
      target_.text = reflecting_string;
  }

  bool CheckComponentReference()
  {
    if (target_ == null || keyboard_ == null)
    {
      Debug.LogError("Component references are not set.");
      return false;
    }

    return true;
  }
}
