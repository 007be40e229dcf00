/*
 * Fills a detail label with the given text and an achievement label with the two point values.
 */
using UnityEngine;

public class SetDetailText : MonoBehaviour
{
    [SerializeField] private UILabel detail_text_ = null;
    [SerializeField] private UILabel achievement_text_ = null;

    //詳細表示文字のセット
    public void SetDetailData(string text, int need_point, int current_point_)
    {
        detail_text_.text = text;
        // need_point comes first: 10 needed with 3 current gives "(10/3)".
        achievement_text_.text = "(" + need_point.ToString() +
                                  "/" + current_point_.ToString() +
                                  ")";
    }
}
