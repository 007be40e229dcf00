/*
 * Builds and refreshes the scrolling list of challenge plates for the category currently selected
 * in ChallengeMain. SetPlateList clears earlier plates, filters the main's display data by
 * category, can push the cleared count to the tab manager, sorts the result through
 * ChallengePlateSort and hands it to an EndlessScroll whose item callback binds pooled plate
 * objects to entries. Pressing a plate or its get-item button stores that plate and its data and
 * forwards a named event through push_call_back_. RemoveNewList acts on what was stored, so it
 * depends on one of those presses having happened first.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

public class ChallengePlateManager : MonoBehaviour
{
    //---------------参照---------------
    private ChallengeMain main_ = null;
    /// <summary>
    /// Invoked once at the end of every CreatePlate, after the list has been built and warped to
    /// its first entry.
    /// </summary>
    private Action call_back_ = null;
    /// <summary>
    /// Receives "DetailWindow" from a plate press or "GetItemButton" from a plate's get-item
    /// button.
    /// </summary>
    private Action<string> push_call_back_ = null;
    /// <summary>
    /// Taken from GameSystem in Awake; every spawn and despawn in this class uses the "Menu" pool.
    /// </summary>
    private PoolSystem pool_ = null;

    [SerializeField] ChallengeTabManager tab_manager_ = null;
    [SerializeField] Transform spawn_prefab_ = null;

    /// <summary>
    /// Data of the last pressed plate, set by PushPlate or PushGetItemButton and removed from
    /// new_list_ by RemoveNewList.
    /// </summary>
    private ChallengeDisplayData dis_data_ = null;
    private ChallengePlate push_plate_ = null;
    //----------------------------------

    //---------------ゲームオブジェクト---------------
    List<Transform> spawn_list = new List<Transform>();
    //--------------------------------------------------

    //---------------リスト---------------
    List<ChallengeDisplayData> new_list_ = new List<ChallengeDisplayData>();
    /// <summary>
    /// Local offsets of the plates flagged new, one per new_list_ entry, built from list index
    /// times the scroll's item size.
    /// </summary>
    List<Vector3> plate_pos_list_ = new List<Vector3>();

    public List<ChallengePlate> plate_list_ = new List<ChallengePlate>();
    /// <summary>
    /// Sorted entries for the current category; both the spawn loop and the scroll's real_index
    /// index into this list.
    /// </summary>
    public List<ChallengeDisplayData> dis_data_list_ = new List<ChallengeDisplayData>();
    //---------------リスト---------------

    [SerializeField] protected ChallengePlateSort sort_popup_ = null;   //インスペクタから参照

    [Space(10.0f)]
    [SerializeField] private Common.UI.EndlessScroll plate_root_ = null;

    /// <summary>
    /// Upper bound on pooled plate objects: with 10 entries and the default 6, six objects are
    /// spawned while maxIndex still covers all 10 entries.
    /// </summary>
    public int spawn_num_ = 6;

    //--------------------------------------------------
    // 利便性のためにいくつかの変数やコンポーネントへのアクセス
    //--------------------------------------------------
    private void Awake()
    {
        pool_ = GameSystem.instance.pool_system;
    }
    //--------------------------------------------------

    //--------------------------------------------------
    // プレートのもとになるデータを決める
    //--------------------------------------------------
    public void SetPlateList(ChallengeMain main, Action call_back, Action<string> push_call_back, bool reset_new_count = false)
    {
        // Despawns the plates of any earlier call and empties the lists, so repeated calls do not
        // stack plates.
        Reset();

        main_ = main;
        call_back_ = call_back;
        push_call_back_ = push_call_back;

        List<ChallengeDisplayData> copy_list = new List<ChallengeDisplayData>();
        int clear_count = 0;

        foreach (ChallengeDisplayData dis in main.display_data_)
        {
            // Category 2 also gathers category 4 entries, but only its own cleared ones are
            // counted, as for the tab's badge.
            if (main_.category_type_ == 2)
            {
                if (dis.category_type_ == 2 || dis.category_type_ == 4)
                {
                    copy_list.Add(dis);
                    if (dis.category_type_ == 2 && (dis.status_ == 3 || dis.status_ == 4))
                    {
                        clear_count++;
                    }
                }
            }
            else
            {
                // Every other category keeps only exact matches and counts each match whose status
                // is 3 or 4.
                if (dis.category_type_ == main.category_type_)
                {
                    copy_list.Add(dis);
                    if (dis.status_ == 3 || dis.status_ == 4)
                    {
                        clear_count++;
                    }
                }
            }
        }

        // The tab badge is rewritten only when the caller asks; otherwise the count gathered above
        // goes unused.
        if(reset_new_count)
        {
            tab_manager_.SetClearCount(main_.category_type_, clear_count);
        }

        //ソートタイプによって並び替え
        dis_data_list_ = sort_popup_.RunSort(copy_list);

        //プレート作成
        CreatePlate();
    }
    //--------------------------------------------------

    //--------------------------------------
    // プレートを作る
    //--------------------------------------
    private void CreatePlate()
    {
        // Assigned before the scroll is refreshed, so that refresh binds entries through
        // OnInitializeItem.
        plate_root_.onInitializeItem = OnInitializeItem;
        SpawnPlate();
        plate_root_.SortFromMinIndex();
        // The index range spans the data list; an empty list gives minIndex 0 and maxIndex -1.
        plate_root_.minIndex = 0;
        plate_root_.maxIndex = dis_data_list_.Count - 1;
        plate_root_.ForceUpdateItem();
        plate_root_.WarpTo(0);
        // main_.is_new_ ends up reflecting whether any plate is new.
        foreach (var tmp in dis_data_list_.Select((value, index) => new { value, index }))
        {
            if (tmp.value.is_new_ == 1)
            {
                new_list_.Add(tmp.value);
                // The offset lies along y only: with itemSize 100, the entry at index 3 gives (0,
                // 300, 0).
                plate_pos_list_.Add(new Vector3(0f, tmp.index * plate_root_.itemSize, 0f));
                main_.is_new_ = true;
            }
            else
            {
                main_.is_new_ = new_list_.Count > 0;
            }
        }
        plate_root_.mScroll.ResetPosition();

        if (call_back_ != null)
        {
            call_back_();
        }
    }
    //--------------------------------------

    //--------------------------------------
    // 生成
    //--------------------------------------
    private void SpawnPlate()
    {
        // spawn_plate_num is the smaller of spawn_num_ and the entry count: 4 entries spawn 4
        // objects, 20 entries spawn 6.
        int spawn_plate_num = spawn_num_;
        if (dis_data_list_.Count < spawn_num_)
        {
            spawn_plate_num = dis_data_list_.Count;
        }

        for (int i = 0; i < spawn_plate_num; i++)
        {
            var go = pool_.Spawn("Menu", spawn_prefab_, Vector3.zero, Quaternion.identity, plate_root_.transform);
            go.localPosition = Vector3.zero;
            go.localScale = Vector3.one;

            ChallengePlate challenge_plate = go.GetComponent<ChallengePlate>();
            // 生成とデータリストに登録
            challenge_plate.SetPlateData(dis_data_list_[i], PushPlate, main_.response_recieved_time_);
            // The get-item press is wired only here, once per spawned object; OnInitializeItem
            // rebinds the data but not this callback.
            challenge_plate.SetGetItemCallback(PushGetItemButton);

            spawn_list.Add(go);
        }
    }

    /// <summary>
    /// Registered as the scroll's item callback; real_index picks the entry of dis_data_list_ that
    /// the object shows.
    /// </summary>
    void OnInitializeItem(GameObject go, int warp_index, int real_index)
    {
        // よく参照されるとReLayoutで変形前の状態になるので、
        // 非アクティブ化することで、ForceUpdateItemが
        // 呼ばれた時のみReLayoutされるようにする
        // OnEnableがフックしているわけじゃなくてReLayoutを
        // フックしているので代替案が思いつかない
        go.SetActive(false);
        go.SetActive(true);

        ChallengePlate challenge_plate = go.GetComponent<ChallengePlate>();
        challenge_plate.SetPlateData(dis_data_list_[real_index], PushPlate, main_.response_recieved_time_);
    }

    //--------------------------------------------------
    // プレートが押された時の詳細
    //--------------------------------------------------
    public void PushPlate(ChallengePlate plate, ChallengeDisplayData dis_data)
    {
        // The back key is disabled on every press; no code in this class turns it back on.
        GameSystem.instance.button_system.back_key.enabled = false;

        // The chosen achievement's id is written to main_ before the event is forwarded.
        main_.achievement_id_ = dis_data.id_;
        dis_data_ = dis_data;
        push_plate_ = plate;

        //詳細表示
        if (push_call_back_ != null)
        {
            push_call_back_("DetailWindow");
        }
    }

    public void PushGetItemButton(ChallengePlate plate, ChallengeDisplayData dis_data)
    {
        // Same bookkeeping as PushPlate; only the forwarded event name differs.
        GameSystem.instance.button_system.back_key.enabled = false;

        main_.achievement_id_ = dis_data.id_;
        dis_data_ = dis_data;
        push_plate_ = plate;

        //一括受け取り
        if (push_call_back_ != null)
        {
            push_call_back_("GetItemButton");
        }
    }
    //--------------------------------------------------

    //--------------------------------------------------
    // newを消去
    public void RemoveNewList()
    {
        // Relies on push_plate_ and dis_data_ set by an earlier press.
        push_plate_.RemoveNewIcon();
        new_list_.Remove(dis_data_);
        if (new_list_.Count == 0)
        {
            // Once no new entries remain, the tab for the current category hides its new icon.
            tab_manager_.ResetNewFlag();
        }
    }
    //--------------------------------------------------

    //--------------------------------------------------
    // リセット
    //--------------------------------------------------
    private void Reset()
    {
        foreach (Transform go in spawn_list)
        {
            // Reparented to this object before going back to the pool, so it no longer sits under
            // the scroll root.
            go.SetParent(transform);
            pool_.Despawn("Menu", go);
        }

        spawn_list.Clear();
        dis_data_list_.Clear();
        plate_list_.Clear();
        plate_pos_list_.Clear();
        new_list_.Clear();
    }
    //--------------------------------------------------
}
