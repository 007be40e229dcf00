/*
 * Opens the platform touch-screen keyboard and polls it once per frame in a coroutine. Each
 * changed text is reported through on_update_input_ and the final text through on_end_input_.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// ネイティブキーボードによる文字入力.
/// </summary>
public class NativeKeyboard : MonoBehaviour
{
  public bool secure_;
  public bool multiline_;
  public TouchScreenKeyboardType keyboard_type_;
  public string text_place_holder_ = string.Empty;
  [Header("日本語入力等、変換できる場合は余裕を持たせる. 0で無制限.")]
  public int max_length_;

  public event Action<string> on_update_input_;
  public event Action<string> on_end_input_;

  /// <summary>
  /// 文字入力の開始.
  /// </summary>
  /// <param name="initialize_text">初期値文字列</param>
  public void BeginInput(string initialize_text)
  {
    // キーボード表示.
    TouchScreenKeyboard key_instance = TouchScreenKeyboard.Open(initialize_text, keyboard_type_, false, multiline_, secure_, false, text_place_holder_);

    StartCoroutine(WaitInput(key_instance));
  }

  IEnumerator WaitInput(TouchScreenKeyboard key_instance)
  {
    string initial_input = key_instance.text;
    string current_input = key_instance.text;

    // On each frame where the text differs from the last seen text, it is cut to max_length_ (0
    // means no limit) before being stored and reported.
    while (!key_instance.done)
    {
      if (current_input != key_instance.text)
      {
        if (max_length_ > 0 && key_instance.text.Length > max_length_)
        {
          key_instance.text = key_instance.text.Substring(0, max_length_);
        }
        current_input = key_instance.text;
        if (on_update_input_ != null) on_update_input_(current_input);
      }
      yield return null;
    }

    if (on_end_input_ != null)
    {
      // A canceled keyboard reports the text it opened with, so callers keep the old value.
      string ret = key_instance.wasCanceled == true ? initial_input : current_input;
      on_end_input_(ret);
    }
  }
}
