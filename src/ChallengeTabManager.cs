/*
 * Creates one ChallengeTabEvent per ChallengeCategoryType value, numbered from 1, and keeps them
 * so that the tab for category n sits at index n - 1. A press on an inactive tab only records its
 * category, sets main_.push_tab_flag_ and forwards "PushTabButton". ReDesignTab later copies that
 * category into main_ and highlights its tab.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ChallengeTabManager : MonoBehaviour
{
    //---------基本設定---------
    private ChallengeMain main_ = null;
    private Action call_back_ = null;
    private Action<string> push_call_back_ = null;
    //---------------------------
    private PoolSystem pool_ = null;

    /// <summary>
    /// Category of the last accepted press; only ReDesignTab commits it to main_.
    /// </summary>
    private int category_type_ = 0;

    [SerializeField] Transform spawn_prefab_ = null;

    [SerializeField] UIGrid grid_ = null;

    //-------リスト-------
    List<ChallengeTabEvent> tab_list_ = new List<ChallengeTabEvent>();
    //--------------------

    //---------タブの設定---------
    public void SetTabButton(ChallengeMain main, Action call_back, Action<string> push_call_back)
    {
        main_ = main;
        call_back_ = call_back;
        push_call_back_ = push_call_back;

        pool_ = GameSystem.instance.pool_system;
        // Tabs are numbered from 1 up to the enum's value count: with three values, tabs 1, 2 and
        // 3 are made.
        int max_i = Enum.GetValues(typeof(ChallengeCategoryType)).Length;
        for (int i = 1; i <= max_i; i++)
        {
            //タブボタン作成
            var go = pool_.Spawn("Menu", spawn_prefab_, Vector3.zero, Quaternion.identity, grid_.transform);
            go.localPosition = Vector3.zero;
            go.localScale = Vector3.one;

            //ボタンのイベント作成
            ChallengeTabEvent tab_event = go.GetComponent<ChallengeTabEvent>();
            tab_event.SetTab(i, main_, PushTabButton);
            tab_list_.Add(tab_event);
        }

        grid_.Reposition();
        // Highlights the tab that matches the main's current category before the ready callback
        // runs.
        SetTabActive(main_.category_type_);

        if (call_back_ != null)
        {
            call_back_();
        }
    }

    //---------プッシュ処理---------
    public void PushTabButton(ChallengeTabEvent tab_event, int type, bool active)
    {
        // Presses on the tab that is already active are ignored.
        if (!active)
        {
            category_type_ = type;
            main_.push_tab_flag_ = true;

            if (push_call_back_ != null)
            {
                push_call_back_("PushTabButton");
            }
        }
    }
    //--------------------------

    //---------プッシュ処理---------
    public void ReDesignTab()
    {
        main_.category_type_ = category_type_;
        SetTabActive(main_.category_type_);
    }

    public void ResetNewFlag()
    {
        // Category n maps to tab_list_[n - 1], the order in which SetTabButton built the list.
        tab_list_[main_.category_type_ - 1].new_icon_.SetActive(false);
    }
    //--------------------------

    //--------------------------
    public void SetClearCount(int category, int count)
    {   
        tab_list_[category - 1].SetClearCount(count);
    }
    //--------------------------

    //--------------------------
    public void SetTabActive(int index)
    {
        // Tabs are matched by their 1-based position, and the matching tab also writes its number
        // back to main_.category_type_; an index with no match leaves every tab off.
        int current_index = 1;
        foreach (ChallengeTabEvent tab in tab_list_)
        {
            if (current_index == index)
            {
                tab.SetTabActive(true);
                main_.category_type_ = current_index;
            }
            else
            {
                tab.SetTabActive(false);
            }

            ++current_index;
        }
    }
    //--------------------------
}
