/*
 * Starts and stops the shared GameSystem now_loading indicator and records in play_end whether it
 * has been ended. loading_cnt and loading_time are never changed here and always read 0.
 */
using System.Collections;
using UnityEngine;

public class Downloading : MonoBehaviour
{
    [SerializeField]
    private UILabel label_;

    private bool play_end_;

    private int loading_cnt_ = 0;

    private int loading_time_ = 0;

    public bool play_end
    {
        get { return play_end_; }
    }

    public int loading_cnt
    {
        get { return loading_cnt_; }
    }

    public int loading_time
    {
        get { return loading_time_; }
    }

    public Color color
    {
        set { label_.color = value; }
    }

    private IEnumerator PlayCoroutine()
    {
        play_end_ = false;
        yield return null;
    }

    public void play()
    {
        // StartCoroutine runs PlayCoroutine up to its first yield right away, so play_end_ is
        // already false when play returns.
        StartCoroutine(PlayCoroutine());
        // 360度くるくるく～る
        GameSystem.instance.now_loading.play();
    }

    public void end()
    {
        play_end_ = true;
        // 止まって、
        GameSystem.instance.now_loading.stop();
    }
}
