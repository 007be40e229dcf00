/*
 * Opens one pooled popup window from a PopupParam and closes it again. OpenWindow spawns from the
 * "Popup" pool the prefab whose prefab_list_ index equals popup_mode_, takes its MenuCommonPopup,
 * copies header, message, button labels and callbacks into it through SetParam, then opens it.
 * Close has the popup play its close and then calls Despawn, which returns the window to the pool,
 * clears the references and runs end_animation_call_back_. Start must run first, since it fetches
 * the pool system and creates the "Popup" tag. window_ and popup_ hold only the latest window, and
 * Close acts on that one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PopupParam
{
    /// <summary>
    /// Its numeric value indexes prefab_list_, so the enum order must match the prefab list order.
    /// </summary>
    public PopupMode popup_mode_;

    // 表示テキスト1
    public string popup_fixed_text_ = null;

    // 表示テキスト2
    public string popup_text_key_ = null;

    // ポップアップのヘッダー 例：「エラー」
    public string header_fixed_text_ = null;

    // ポップアップのヘッダー 例：「yesno_button」
    public string header_text_key_ = null;

    // 「OK」ボタンなどののテキスト
    public string ok_button_text_key_ = null;

    // yesボタンなどのテキスト (YESNOモードのみ)
    public string yes_button_text_key_ = null;
    // noボタンなどのテキスト (YESNOモードのみ)
    public string no_button_text_key_ = null;

    // 戻るボタンなどを押した時に呼びだされるコールバック
    public WindowCallBack ok_call_back_ = null;

    // noボタンを押した時に呼びだされるコールバック (YESNOモードの場合のみ有効)
    public WindowCallBack no_call_back_ = null;

    // ウィンドウが閉じた時に呼びだされるコールバック
    // 戻るボタンや決定ボタンが押されて、アニメーションが終了したタイミングで呼ばれる
    // たとえばCloseメソッドを使ったとき、AddColseCallbackを実行不能な場合（コードの記述が面倒な場合）に呼ばれる
    public WindowCallBack close_call_back_ = null;

    // すべてのアニメーションが終わり、Despawn後に送られるコールバック
    public WindowCallBack end_animation_call_back_ = null;
}

public class PopupSystem : MonoBehaviour
{

    private PopupParam popup_param_;

    [SerializeField]
    private List<Transform> prefab_list_;

    private PoolSystem pool_system_;

    private MenuCommonPopup popup_;
    private Transform window_;

    public Transform OpenWindow()
    {
        // Uses the param last stored through param_ or a previous OpenWindow.
        return OpenWindow(popup_param_);
    }

    public Transform OpenWindow(PopupParam in_param)
    {
        popup_param_ = in_param;
        // Example: a popup_mode_ with value 2 spawns prefab_list_[2].
        window_ = pool_system_.Spawn("Popup", prefab_list_[(int)popup_param_.popup_mode_], Vector3.zero, new Quaternion(), transform);
        popup_ = window_.GetComponent<MenuCommonPopup>();

        if (popup_ == null)
        {
            Debug.LogError("Specified Prefab is not a Popup");
            return null;
        }

        SetParam(popup_param_);

        popup_.Open();

        return window_;
    }

    private void SetParam(PopupParam in_param)
    {
        popup_param_ = in_param;

        // Any non-null fixed text, even an empty string, wins over the text key; the message below
        // follows the same rule.
        if (popup_param_.header_fixed_text_ != null)
        {
            popup_.SetFixedHeader(popup_param_.header_fixed_text_);
        }
        else
        {
            popup_.SetHeader(popup_param_.header_text_key_);
        }

        if (popup_param_.popup_fixed_text_ != null)
        {
            popup_.SetFixedMessage(popup_param_.popup_fixed_text_);
        }
        else
        {
            popup_.SetMessage(popup_param_.popup_text_key_);
        }

        // ErrorSelect and Select are the two-button modes; every other mode labels only the one OK
        // button.
        if(in_param.popup_mode_ == PopupMode.ErrorSelect || in_param.popup_mode_ == PopupMode.Select)
        {
            string yes = "yes";
            // A null or empty key falls back to "yes"; "no" and "ok" below fall back the same way.
            if (popup_param_.yes_button_text_key_ != string.Empty && popup_param_.yes_button_text_key_ != null)
            {
                yes = popup_param_.yes_button_text_key_;
            }
            popup_.SetButtonText(yes);

            string no = "no";
            if (popup_param_.no_button_text_key_ != string.Empty && popup_param_.no_button_text_key_ != null)
            {
                no = popup_param_.no_button_text_key_;
            }
            popup_.SetBackButtonText(no);
        }
        else
        {
            string ok = "ok";
            if (popup_param_.ok_button_text_key_ != string.Empty && popup_param_.ok_button_text_key_ != null)
            {
                ok = popup_param_.ok_button_text_key_;
            }
            popup_.SetButtonText(ok);
        }

        // Callbacks are copied on every open, so ones left from an earlier param are overwritten,
        // with null where the new param has none.
        popup_.close_call_back_ = popup_param_.close_call_back_;
        popup_.no_call_back_ = popup_param_.no_call_back_;
        popup_.ok_call_back_ = popup_param_.ok_call_back_;
    }

    public void Close()
    {
        if (popup_ == null)
        {
            Debug.LogWarning("Popup is not open.");
            return;
        }

        // Despawn is the close callback, so the window returns to the pool only after the popup
        // finishes closing.
        popup_.Close(Despawn);
    }

    public void Close(WindowCallBack one_shot)
    {
        if (popup_ == null)
        {
            Debug.LogWarning("Popup is not open.");
            return;
        }

        // Delegates run in the order combined, so Despawn runs first and one_shot sees popup_
        // already null.
        popup_.Close((WindowCallBack)Despawn + one_shot);
    }

    public bool is_popup_open
    {
        // True from a successful OpenWindow until Despawn runs.
        get { return popup_ != null; }
    }

    private void Despawn()
    {
        pool_system_.Despawn("Popup", window_);

        window_ = null;
        popup_ = null;

        // Read from popup_param_ at despawn time, so a param stored through param_ after opening
        // decides this callback.
        if (popup_param_.end_animation_call_back_ != null)
        {
            popup_param_.end_animation_call_back_();
        }
    }

    void Start()
    {
        pool_system_ = GameSystem.instance.pool_system;
        pool_system_.CreateTag("Popup");
    }

    public PopupParam param_
    {
        set { popup_param_ = value; }
    }
}
