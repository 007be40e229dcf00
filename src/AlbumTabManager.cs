/*
 * Builds the album's category tabs and keeps them in step with AlbumMain.category_. OnSpawned
 * despawns any earlier tabs and spawns one per StillCategory value, numbered from 1. It then
 * selects the tab for the current category, fills the plate list and starts FadeIn. Tab presses
 * change the category and refill the plates. FadeIn stops the loading tips and restores normal
 * input once they have stopped playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// タブの制御クラス
/// </summary>
public class AlbumTabManager : MonoBehaviour
{
    #region private 変数--------------------------
    private List<AlbumTabEvent> tab_list_ = new List<AlbumTabEvent>();
    private GameSystem game_system_ = null;
    private AlbumMain main_ = null;
    #endregion

    #region シリアライズ変数------------------------
    [SerializeField] private Transform spawn_prefab_;

    [SerializeField] private UIGrid grid_;

    [SerializeField] private AlbumPlateManager plate_manager_;
    #endregion

    //=================================================================
    // tab spawn methods
    //=================================================================
    void OnSpawned()
    {
        GameObject main_obj = GameObject.Find("AlbumMain");
        main_ = main_obj.GetComponent<AlbumMain>();

        game_system_ = GameSystem.instance;

        int tab_count = System.Enum.GetValues(typeof(StillCategory)).Length;

        foreach (AlbumTabEvent a in tab_list_)
            game_system_.pool_system.Despawn("Menu", a.transform);
        tab_list_.Clear();
        // Tab i gets category number i, e.g. three enum values give tabs 1, 2 and 3, so a tab's
        // position in tab_list_ is its category minus one.
        for (int i = 1; i <= tab_count; i++)
        {
            Transform inst = game_system_.pool_system.Spawn("Menu", spawn_prefab_, Vector3.zero, Quaternion.identity, grid_.transform);
            inst.localPosition = Vector3.zero;
            inst.localScale = Vector3.one;
            AlbumTabEvent spawn = inst.GetComponent<AlbumTabEvent>();
            spawn.SetTabData(i, main_, PushTabButton);

            tab_list_.Add(spawn);
        }

        //----------tab set
        SetTabActive(main_.category_);

        grid_.Reposition();
        plate_manager_.SetPlateData(main_);


        StartCoroutine(FadeIn());
    }

    //=================================================================
    // method selected category tab
    //=================================================================
    //カテゴリーボタン押された時の動作
    public void PushTabButton(AlbumTabEvent tab_event, int category_number)
    {

        // Pressing the tab that is already selected does nothing.
        if (main_.category_ != category_number)
        {
            //----tab set
            main_.category_ = category_number;
            SetTabActive(main_.category_);

            plate_manager_.SetPlateData(main_);
        }
    }

    //カテゴリボタン色替え
    public void SetTabActive(int index)
    {
        // Counts from 1 to match category numbers; an index outside the tabs leaves every tab off
        // and category_ unchanged.
        int tab_number = 1;
        foreach (AlbumTabEvent a in tab_list_)
        {
            if (tab_number == index)
            {
                a.SetTabActive(true);
                main_.category_ = tab_number;
            }
            else
                a.SetTabActive(false);

            tab_number++;
        }
    }

    public void RemoveNewIcon()
    {
        // Relies on tab i sitting at position i-1.
        tab_list_[main_.category_ - 1].RemoveNewIcon();
    }
    //=================================================================
    // FadeIn
    //=================================================================
    IEnumerator FadeIn()
    {
        LoadingTipsCtrl loading_tips_ctrl = GameSystem.instance.loading_tips_ctrl;
        loading_tips_ctrl.stop();
        while (true)
        {
            // Polls once per frame until the loading tips report they have stopped.
            if(!loading_tips_ctrl.is_play)
            {
                break;
            }
            yield return null;
        }
        GameSystem.instance.button_system.state = ButtonState.Normal;
    }

}
