/*
 * Treats a set of move and alpha animations as one unit. Play, Reverse and ResetEnd pass the same
 * call to every animation in both lists, and is_end tracks when all of them have finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class CancelButtonControl : MonoBehaviour {

  [SerializeField]
  private List<TransAnimation> tras_anime_ = new List<TransAnimation>();

  [SerializeField]
  private List<AlphaAnimation> alpha_anime_ = new List<AlphaAnimation>();

  /// <summary>
  /// True only when every animation in both lists reports that it has ended, so it is also true
  /// when both lists are empty.
  /// </summary>
  public bool is_end {
    get {
      foreach (TransAnimation it in tras_anime_) {
        if (!it.isEnd()) {
          return false;
        }
      }

      foreach (AlphaAnimation it in alpha_anime_) {
        if (!it.isEnd()) {
          return false;
        }
      }

      return true;
    }
  }

  public void Play() {
    foreach (TransAnimation it in tras_anime_) {
      it.play();
    }

    foreach (AlphaAnimation it in alpha_anime_) {
      it.play();
    }
  }

  public void Reverse() {
    foreach (TransAnimation it in tras_anime_) {
      it.reverse();
    }

    foreach (AlphaAnimation it in alpha_anime_) {
      it.reverse();
    }
  }

  public void ResetEnd() {
    foreach (TransAnimation it in tras_anime_) {
      it.resetEnd();
    }

    foreach (AlphaAnimation it in alpha_anime_) {
      it.reset();
    }

  }
}
