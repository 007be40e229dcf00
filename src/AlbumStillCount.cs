/*
 * Fills the album's count labels from one category's still list. still_count_ shows how many
 * entries have a still_fig_ other than "0", followed by the album_sheet text. For the speed-run
 * category, next_count_ gets the lowest next_open_ capped at 100. That label is disabled on both
 * branches.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 残りスチル数表示
/// </summary>
public class AlbumStillCount : MonoBehaviour
{
    #region シリアライズ変数-------------
    //スチルを解放しているスチルカウント
    [SerializeField]
    private UILabel still_count_ = null;

    //次スタンプカウント
    [SerializeField]
    private UILabel next_count_ = null;

    #endregion
    /// <summary>
    /// 表示させる数値を設定
    /// </summary>
    /// <param name="data_list">サムネイルリスト</param>
    /// <param name="category">現在のカテゴリー</param>
    public void SetLabelData(List<StillData> data_list, int category)
    {
        int next_open = 100;
        TextManager text_manager = GameSystem.instance.text_manager;
        TextManager.TextData album_sheet = text_manager.GetTextData("album_sheet");
        int need_still_count = 0;

        string single_count = album_sheet.text;

        foreach (StillData a in data_list)
        {
            if (a.still_fig_ != "0")
            {
                need_still_count++;
            }
        }

        still_count_.text = need_still_count.ToString() + single_count;

        //----スピードラン次オープンスチルカウント
        if (category == (int)StillCategory.speed_run)
        {
            foreach (StillData a in data_list)
            {
                // e.g. next_open_ values 40, 25 and 120 give 25; an empty list leaves 100.
                if (next_open >= a.next_open_)
                    next_open = a.next_open_;
            }
            next_count_.text = text_manager.GetTextData("album_open").text + next_open.ToString() + single_count;
            next_count_.enabled = false;
        }
        else
            //ストーリーオープンスチルカウントは非表示
            next_count_.enabled = false;
    }
}
