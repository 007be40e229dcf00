/*
 * Shows a loading body and loops a list of TransAnimation objects until stop is called.
 * playCoroutine resets the animations and, whenever none is still running and no PlayAnime pass is
 * active, starts PlayAnime, which starts each animation 0.1 seconds after the previous one; stop
 * sets play_end_ and the body is hidden on the next frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NowLoading : MonoBehaviour {

    private bool                        play_end_;
    private IEnumerator                 playAnimeEnumerator_;

    [SerializeField]
    List<TransAnimation>                anime_list_ = new List<TransAnimation>();

    [SerializeField]
    GameObject                          body_;

    /// <summary>
    /// アニメが終わっているかの判定
    /// </summary>
    /// <returns>The anime.</returns>
    bool isAnime() {
        // Returns true while any animation has not ended, and false for an empty list.
        bool ret = false;
        foreach (var anime in anime_list_) {
            if (anime.isEnd() == false) {
                ret = true;
            }
        }
        return ret;
    }

    /// <summary>
    /// アニメーション
    /// </summary>
    /// <returns>The anime.</returns>
    private IEnumerator PlayAnime() {
        foreach (var anime in anime_list_) {
            anime.play();
            yield return new WaitForSeconds(0.1f);
        }
        // Clearing the field marks the pass finished so playCoroutine may start the next one.
        playAnimeEnumerator_ = null;
    }

    /// <summary>
    /// ロード再生のコルーチン
    /// </summary>
    /// <returns>The coroutine.</returns>
    private IEnumerator playCoroutine() {
        body_.SetActive(true);

        play_end_ = false;

        // アニメー－ションの最初の位置に戻す
        foreach (var anime in anime_list_) {
            anime.reset();
        }

        while (true) {
            if (play_end_) {
                break;
            }

            // 各アニメーションが終わっているときはアニメーションの再生
            if (isAnime() == false && playAnimeEnumerator_ == null) {
                playAnimeEnumerator_ = PlayAnime();
                StartCoroutine(playAnimeEnumerator_);
            }
            yield return null;
        }

        body_.SetActive(false);
        yield return null;
    }

    /// <summary>
    /// 再生
    /// </summary>
    public void play() {
        Debug.Log("NowLoading.play");
        StartCoroutine(playCoroutine());
    }

    /// <summary>
    /// 再生を止める
    /// </summary>
    public void stop() {
        Debug.Log("NowLoading.stop");
        play_end_ = true;
    }
}
