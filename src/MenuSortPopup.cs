/*
 * Keeps the sort key chosen in a sort popup and applies it to equipment lists through
 * MenuMemoriaSort. Each key's Push handler calls SetButton only when that key is not already
 * selected. It plays one sound on a change and another on a repeated press. SetButton maps the
 * key's integer value onto button_sprite_, shifted by one, and is the only place sort_type_
 * changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuSortPopup : PopupBase
{
    [SerializeField] private string on_sprite_name_ = string.Empty;               //ボタンを押した時のSprite
    [SerializeField] private string off_sprite_name_ = string.Empty;              //ボタンを押していないときのSprite
    /// <summary>
    /// Starts as Rare, but the button sprites show nothing until SetButton is called.
    /// </summary>
    private SortType sort_type_ = SortType.Rare;
    public List<UISprite> button_sprite_ = new List<UISprite>();
    public SortType get_type_
    {
        get
        {
            return sort_type_;
        }
    }
    MenuMemoriaSort sort_ = new MenuMemoriaSort();

    public void SetButton(SortType in_sort_type)
    {
        // i runs from 1 to 8 and maps to button_sprite_[i - 1], so the list needs eight entries. A
        // key with value 3 lights button_sprite_[2] and dims the other seven; a value outside 1..8
        // dims all eight and keeps sort_type_.
        for (int i = 1; i < 9; i++)
        {
            //変更したい種類と同じであれば押してる時のスプライトを設定する
            if (i == (int)in_sort_type)
            {
                button_sprite_[i - 1].spriteName = on_sprite_name_;
                sort_type_ = in_sort_type;
            }
            else
            {
                button_sprite_[i - 1].spriteName = off_sprite_name_;
            }
        }
    }

    /// <summary>
    /// Close comes from PopupBase; the chosen key stays in sort_type_ for later RunSort calls.
    /// </summary>
    public void PushOk()
    {
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
        Close();
    }
    
    //レアリティ
    public void PushRare()
    {
        // A press on the key already selected changes nothing and plays only the second sound.
        if (sort_type_ != SortType.Rare)
        {
            SetButton(SortType.Rare);
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0004");

        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
        }
    }

    //Lv
    public void PushLv()
    {
        if (sort_type_ != SortType.Lv)
        {
            SetButton(SortType.Lv);
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0004");

        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
        }
    }

    //HP
    public void PushHP()
    {
        if (sort_type_ != SortType.HP)
        {
            SetButton(SortType.HP);
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0004");

        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
        }
    }
    //ATK
    public void PushAtk()
    {
        if (sort_type_ != SortType.Atk)
        {
            SetButton(SortType.Atk);
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0004");
        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
        }
    }
    //DEF
    public void PushDef()
    {
        if (sort_type_ != SortType.Def)
        {
            SetButton(SortType.Def);
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0004");
        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
        }
    }
    //SPD
    public void PushSpd()
    {
        if (sort_type_ != SortType.Spd)
        {
            SetButton(SortType.Spd);
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0004");
        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
        }
    }
    //CRI
    public void PushCriticalRate()
    {
        if (sort_type_ != SortType.CriticalRate)
        {
            // Here the sound plays before SetButton, unlike the handlers above; the end state is
            // the same.
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0004");
            SetButton(SortType.CriticalRate);
        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
        }
    }
    //CRI_DMG
    public void PushCriticalPower()
    {
        if (sort_type_ != SortType.CriticalPower)
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0004");
            SetButton(SortType.CriticalPower);
        }
        else
        {
            GameSystem.instance.sound_ctrl.PlaySE("se_co_0005");
        }
    }

    /// <summary>
    /// Sorting is handed to MenuMemoriaSort with the current key, and its result is returned as is.
    /// </summary>
    public List<UserEquipParam> RunSort(List<UserEquipParam> in_list)
    {
        return sort_.RunSort(in_list, sort_type_);
    }
}
