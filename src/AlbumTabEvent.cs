/*
 * A category tab button. SetTabData binds it to a category number, sets its title from the text
 * table and shows the NEW icon if any still of that category has is_new_ set to 1. A press calls
 * back with the tab and its number. SetTabActive swaps the sprite and text colour and turns the
 * collider off on the selected tab, so that tab can't be pressed again.
 */
using Common.UI;
using UnityEngine;

/// <summary>
/// カテゴリータブ制御クラス
/// </summary>
public class AlbumTabEvent : ButtonObj
{
    #region private変数--------------------------


    private AlbumTabCallBack call_back_ = null;

    private int category_number_ = 0;
    #endregion

    #region シリアライズ変数---------------
    [SerializeField]
    private UISprite button_sprite_ = null;

    [SerializeField]
    private UILabel button_title_label_ = null;

    [SerializeField]
    private string on_sprite_name_ = string.Empty;

    [SerializeField]
    private string off_sprite_name_ = string.Empty;
    #endregion

    public GameObject new_icon_ = null;
    public BoxCollider box_collider_ = null;

    #region unity method

    /// <summary>
    /// タブ初期化
    /// </summary>
    /// <param name="category_number">カテゴリー番号</param>
    /// <param name="main">メインクラス</param>
    /// <param name="call_back">タブが押された時の動作</param>
    public void SetTabData(int category_number, AlbumMain main, AlbumTabCallBack call_back)
    {
        call_back_ = call_back;
        category_number_ = category_number;
        TextManager text_manager = GameSystem.instance.text_manager;
        TextManager.TextData category = null;
        // Numbers not covered by the switch get no text, which leaves the label as it was.
        switch (category_number)
        {
            case (int)StillCategory.main:
                category = text_manager.GetTextData("story");
                break;
            case (int)StillCategory.speed_run:
                category = text_manager.GetTextData("shop_name_speedrun");
                break;
            case (int)StillCategory.event1:
                category = text_manager.GetTextData("ex_characard");
                break;
        }

        if (category != null)
        {
            button_title_label_.text = category.text;
        }

        // Stops with the icon on at the first new still of this category; otherwise each pass
        // turns it off, and an empty list leaves it unchanged.
        foreach (StillData still_data in main.still_data_)
        {
            if (category_number_ == still_data.still_type_ && still_data.is_new_ == 1)
            {
                new_icon_.SetActive(true);
                break;
            }
            else
            {
                new_icon_.SetActive(false);
            }
        }
    }
    #endregion
    /// <summary>
    /// タブが押された時の動作
    /// </summary>
    public void PushTabButton()
    {
        if (call_back_ != null)
        {
            call_back_(this, category_number_);
        }
    }

    /// <summary>
    /// タブのON/OFF
    /// </summary>
    /// <param name="active">
    /// 押されたか否かのフラグ</param>
    public void SetTabActive(bool active)
    {
        if (active)
        {
            button_sprite_.spriteName = on_sprite_name_;
            button_title_label_.color = Color.white;
            box_collider_.enabled = false;
        }
        else
        {
            button_sprite_.spriteName = off_sprite_name_;
            button_title_label_.color = Color.black;
            box_collider_.enabled = true;
        }
    }

    /// <summary>
    /// NEWアイコンを消す
    /// </summary>
    public void RemoveNewIcon()
    {
        new_icon_.SetActive(false);
    }

    /// <summary>
    /// Lets callers block or allow the tab independently of its selected look.
    /// </summary>
    public void EnableCollider(bool value)
    {
        box_collider_.enabled = value;
    }
}
