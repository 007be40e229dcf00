/*
 * Sets up the album screen and holds the state its parts share: the selected category, the chosen
 * still id and select index, the still list and the adventure controller. Start fades in the menu
 * music, picks category 2 during a speed run and 1 otherwise, and pushes OnBackKey onto the
 * back-key stack. OnBackKey plays a sound effect and sends BackButton to the main state
 * controller, then pops and disables the back key.
 */
using System.Collections.Generic;
using UnityEngine;
using Common.UI;

/// <summary>
/// アルバムメインスクリプト
/// </summary>
public class AlbumMain : MonoBehaviour
{
    #region public方法-----------------------------------------------
    /// <summary>
    /// サムネイルの開閉操作
    /// </summary>
    public bool is_still_open
    {
        set
        {
            is_still_open_ = value;
        }
        get
        {
            return is_still_open_;
        }
    }
    #endregion-----------------------------------------

    #region 変数------------------------------------------------------
    /// <summary>
    /// カテゴリー
    /// </summary>
    public int category_ = 0;

    /// <summary>
    /// still_id_ is matched against StillData.still_id_ by the still view; select_id_ is used as an
    /// index into still_data_.
    /// </summary>
    public int still_id_ = 0;
    public int select_id_ = 0;
    public Transform still_parent_ = null;

    public List<StillData> still_data_ = new List<StillData>();
    public AlbumAdventureStateCtrl adventure_state_ = null;
    public MenuStateCtrlManager state_manager_ = null;
    #endregion

    #region private変数------------------------
    /// <summary>
    /// True while a still view is spawned; plate presses are ignored during that time.
    /// </summary>
    private bool is_still_open_ = false;
    #endregion

    #region unity methods-----------------------
    void Start()
    {
        GameSystem.instance.sound_ctrl.FadeBGMIn("bgm", "bgm/", "bgm_menu_0001", true,15f);
        if (GameSystem.instance.data_system.speedrun_system.is_speedrun)
        {
            category_ = 2;
        }
        else
        {
            category_ = 1;
        }

        
        ButtonSystem button = GameSystem.instance.button_system;
        //アンドロイド対応
        button.back_key.enabled = true;
        button.back_key.Push(OnBackKey);
        button.state = ButtonState.Normal;
    }
    //バックキーを押したらここが動く
    private void OnBackKey()
    {
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0003", false);
        ButtonSystem button = GameSystem.instance.button_system;
        state_manager_.main_state_controller.NextCallback("BackButton");
        button.back_key.Pop();

        button.back_key.enabled = false;
    }

    #endregion
}
