/*
 * Cycles through a list of widgets, showing one at a time with a fade. Start hides them all, then
 * shows a single widget directly, or starts the animation when there are several, and deactivates
 * the object when the list is empty. Update hands the next widget to the animation each time it
 * ends, wrapping back to the first.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchingSprite : MonoBehaviour
{
    public List<UIWidget> widget_list_ = new List<UIWidget>();
    public AlphaAnimation animation_;

    private int index = 0;

    /// <summary>
    /// 画像が切り替わるタイプここではSetWidgetで呼び出される事を想定しています。
    /// ノーマルの画像はStartのところでアルファを0にしてしています
    /// </summary>
    public void Start()
    {
        foreach (UIWidget widget in widget_list_)
        {
            widget.color = new Color(widget.color.r, widget.color.g, widget.color.b, 0);
        }

        if (widget_list_.Count != 0)
        {
            if (widget_list_.Count == 1)
            {
                widget_list_[0].color = new Color(widget_list_[0].color.r, widget_list_[0].color.g, widget_list_[0].color.b, 1);
                // With one widget there is nothing to cycle, so the animation is switched off and
                // the widget stays fully visible.
                animation_.enabled = false;
            }
            else
            {
                animation_.play();
            }
            gameObject.SetActive(true);
        } 
        else
        {
            gameObject.SetActive(false);
        }
    }


    private void Update()
    {
        // Switching happens only when there are at least two widgets and the current fade has
        // finished.
        if (widget_list_.Count > 1 && animation_.isEnd())
        {
            animation_.SetWidget(NextWidget());
            animation_.play();
        }
    }

    private UIWidget NextWidget()
    {
        index++;
        // Wraps after the last widget. Starting from 0 with 3 widgets, calls return indices 1, 2,
        // 0, 1.
        if (widget_list_.Count <= index)
        {
            index = 0;
        }
        return widget_list_[index];
    }
}
