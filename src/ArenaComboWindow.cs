// コンビネーションメニュー

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//-----------------------------------------------------------------------------------------------------------
// コンビネーションウィンドウ.
//-----------------------------------------------------------------------------------------------------------
public class ArenaComboWindow : PopupBase
{
    private const int grid_x = 450;
    private const int grid_y = 150;
    private const int max_rare = 6;
    /// <summary>
    /// The flag separates the first activation from later ones. Unity calls OnEnable before Start,
    /// so on first activation OnEnable skips and Start does the opening.
    /// </summary>
    private bool is_start = false;                 // 初回呼び出し？

    [SerializeField]
    MenuPrefabBase menu_base_;
    [SerializeField]
    UIScrollView ui_scroll_view_;
    [SerializeField]
    UIGrid grid_;
    [SerializeField]
    ScrollList scroll_list_;

    // スタート.
    public new void Start()
    {
        // The window starts collapsed vertically (y scale 0) before Open is called.
        transform.localScale = new Vector3(1, 0, 1);
        Open();
        is_start = true;
        StartCoroutine(Opened());
    }

    // 開く
    IEnumerator Opened()
    {
        // Until the open animation ends, the grid is repositioned and the scroll view reset every
        // frame, keeping the layout aligned while the window is sized.
        while (true)
        {
            if (_animation.isEnd())
            {
                break;
            }
            else
            {
                grid_.Reposition();
                ui_scroll_view_.ResetPosition();
            }
            yield return null;
        }
        // List setup runs only after the animation ends, followed by one more scroll reset.
        SetScrollList();
        InitList();
        ui_scroll_view_.ResetPosition();
    }

    private void SetScrollList()
    {
        // This clears the scroll list's entry collection, not the scene objects.
        scroll_list_.scroll_list_.Clear();
    }

    private void InitList()
    {
    }

    private void Reset()
    {

    }

    //------------------------------------------------------------
    // MonoBehaiviour.
    //------------------------------------------------------------
    // 生成時
    void OnEnable()
    {
        // On later activations, the window plays the open sound and repeats the open sequence.
        if (is_start == true)
        {
            // SE再生.
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0006", false);
            Open();
            Reset();
            StartCoroutine(Opened());
        }
    }

    //------------------------------------------------------------
    // イベント受付.
    //------------------------------------------------------------
    // バックキー.
    protected override void OnBackKey()
    {
        // The back key takes the same path as the on-screen back button.
        PushBackButton();
    }

    //------------------------------------------------------------
    // 遷移系.
    //------------------------------------------------------------
    // ボタンを押された時のコールバック.
    public void PushBackButton()
    {
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0003", false);
        // The state change waits for BackButtonCallBack, which runs after the close finishes.
        Close(BackButtonCallBack);
    }

    // ボタンを押されて画面が閉じた時.
    private void BackButtonCallBack()
    {
        // メニューに戻る.
        menu_base_.NextState("Back");
    }
}
