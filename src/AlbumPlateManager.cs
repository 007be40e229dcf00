/*
 * Builds the scrolling list of still plates for the current category. SetPlateData destroys the
 * old plates, filters AlbumMain.still_data_ into still_data_list_, updates the count labels and
 * starts CreatePlate. One frame later CreatePlate spawns a few plates, which the EndlessScroll
 * recycles through OnInitializeItem. Pressing a plate stores its ids on AlbumMain and moves the
 * menu state on. RemoveNewIcon clears the NEW mark of the last pressed plate and, once none remain
 * in the category, the mark on its tab.
 */
using System.Collections;
using System.Collections.Generic;
using Common.UI;
using UnityEngine;

/// <summary>
/// アルバムプレートマネージャスクリプト
/// </summary>
public class AlbumPlateManager : MenuPrefabBase
{
    #region インスペクター表示変数-----------------------
    /// <summary>
    /// Upper bound on plate objects; the scroll reuses them for any number of stills.
    /// </summary>
    [Space(10)]
    public int spawn_num_ = 6;
    #endregion

    #region private 変数----------------------------------------------
    private List<GameObject> spawn_list_ = new List<GameObject>();
    private AlbumMain main_ = null;
    /// <summary>
    /// Last pressed plate; RemoveNewIcon needs it to be set.
    /// </summary>
    private AlbumPlate push_plate_ = null;
    /// <summary>
    /// Counts item refreshes between forced unloads.
    /// </summary>
    private int count_ = 0;
    #endregion

    #region シリアライズ変数-------------------------

    [SerializeField] private MenuPrefabBase prefab_base_;
    [SerializeField] private AlbumTabManager tab_manager_;
    [SerializeField] private AlbumStillCount still_count_;
    
    [SerializeField] private Transform spawn_obj_ = null;
    
    [SerializeField] private EndlessScroll plate_root_ = null;

    #endregion

    #region public 変数--------------------------
    public List<StillData> still_data_list_ = new List<StillData>();
    #endregion


    //=================================================================================================
    // plate data setting
    //=================================================================================================
    public void SetPlateData(AlbumMain main)
    {
        main_ = main;

        // Stops any scroll momentum left over from the previous category.
        plate_root_.mScroll.currentMomentum = new Vector3(0, 0, 0);

        //--------despawn and clear prefabs
        DespaendPlate();
        still_data_list_.Clear();
        foreach (StillData a in main_.still_data_)
        {
            if (a.still_type_ == main_.category_)
            {
                // Category 1 lists every still, locked ones included; other categories list only
                // unlocked ones, e.g. a category 2 still with still_fig_ "0" is skipped.
                if (a.still_type_ == 1 || int.Parse(a.still_fig_) != 0)
                {
                    still_data_list_.Add(a);

                }
            }
        }
        //残りスチルカウント
        SetStillCount();

        StartCoroutine(CreatePlate());
    }

    public IEnumerator CreatePlate()
    {
        // Destroy takes effect at the end of the frame, so this wait lets the old plates go before
        // new ones are built.
        yield return null;

        //--------wraping list setting
        plate_root_.minIndex = 0;
        if (still_data_list_.Count > 0)
        {
            plate_root_.onInitializeItem = OnInitializeItem;
            // Spawns min(spawn_num_, count) plates, e.g. 6 and 4 stills give 4 plates.
            SpawnPlate(spawn_num_ >= still_data_list_.Count ? still_data_list_.Count : spawn_num_);

            plate_root_.SortFromMinIndex();
            //----max index setting
            plate_root_.maxIndex = still_data_list_.Count - 1;
            plate_root_.ForceUpdateItem();
            plate_root_.mScroll.ResetPosition();
        }
        else
        {
            // With no stills the callback is removed and the range collapses to 0.
            plate_root_.onInitializeItem = null;
            plate_root_.SortFromMinIndex();
            plate_root_.maxIndex = 0;
        }
        plate_root_.mScroll.InvalidateBounds();
        plate_root_.mScroll.UpdateScrollbars();
    }

    //スポーン
    private void SpawnPlate(int spawn_number)
    {
        if (still_data_list_.Count < spawn_number)
        {
            spawn_number = still_data_list_.Count;
        }
        for (int i = 0; i < spawn_number; i++)
        {
            Transform obj = Instantiate(spawn_obj_, Vector3.zero, Quaternion.identity) as Transform;
            obj.parent = plate_root_.transform;
            obj.localPosition = Vector3.one;
            obj.localScale = Vector3.one;
            spawn_list_.Add(obj.gameObject);
        }
    }

    /// <summary>
    /// Called by the scroll whenever it moves a plate to a new position; real_index selects the
    /// still.
    /// </summary>
    private void OnInitializeItem(GameObject go, int warp_index, int real_index)
    {
        AlbumPlate plate = go.GetComponent<AlbumPlate>();
        plate.SetStillData(still_data_list_[real_index], PushThumbnail);
        // Unloads unused assets and forces a collection on every twelfth call: count_ climbs from
        // 0 to 11, and the call that finds 11 runs the cleanup and resets it to 0.
        if (count_ > 10)
        {
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            count_ = 0;
        }
        else
        {
            count_++;
        }
    }

    private void DespaendPlate()
    {
        foreach (var o in spawn_list_)
        {
            Destroy(o);
        }
        spawn_list_.Clear();
    }

    //スチル数の表示
    private void SetStillCount()
    {
        still_count_.SetLabelData(still_data_list_, main_.category_);
    }

    //プレート押された時の動作
    private void PushThumbnail(AlbumPlate plate, StillData data)
    {
        // Ignored while a still is open.
        if (main_.is_still_open) return;
        GameSystem.instance.button_system.back_key.enabled = false;
        // The still opens only if there is no adventure controller yet or its adventure has ended.
        bool adv_end = false;
        if(main_.adventure_state_.adventure_main.adventure_ctrl != null)
        {
            if (main_.adventure_state_.adventure_main.adventure_ctrl.is_end)
                adv_end = true;
        }
        else
        {
            adv_end = true;
        }
        
        if (adv_end)
        {
            push_plate_ = plate;
            main_.still_id_ = data.still_id_;
            main_.select_id_ = data.select_id_;

            // Input is switched off before moving to the PushThumbnail state.
            GameSystem.instance.button_system.state = ButtonState.Off;

            prefab_base_.NextState("PushThumbnail");
        }
    }

    //NEWアイコン削除
    public void RemoveNewIcon()
    {
        bool new_still = false;
        push_plate_.RemoveNewIcon();
        // Indexes still_data_ by select_id_, so each still's select_id_ has to be its position in
        // that list.
        main_.still_data_[main_.select_id_].is_new_ = 0;
        List<StillData> category_list = new List<StillData>();
        foreach (StillData a in main_.still_data_)
        {
            if (a.still_type_ == main_.category_)
            {
                category_list.Add(a);
            }
        }
        foreach (StillData a in category_list)
        {
            if (a.is_new_ == 1)
            {
                new_still = true;
                break;
            }
        }
        // The tab's icon is cleared only when no still of this category is still new.
        if (!new_still)
            tab_manager_.RemoveNewIcon();
        
    }



}
