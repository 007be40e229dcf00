/*
 * Builds the scrollable boss list: each entry in the arena system's boss list gets a plate spawned
 * from the "Menu" pool and added to the scroll list. A plate press is forwarded to
 * ArenaBoss.PushBoss with the plate's index. Reset returns every spawned plate to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaBossList : MenuPrefabBase
{
    private PoolSystem pool_;
    public Transform prefab_;            // 挑戦状況表示のプレハブ
    public ScrollList scroll_list_;

    private ArenaBoss boss_;
    private ArenaSystem arena_system_;
    private List<ArenaBossPlate> plate_list_ = new List<ArenaBossPlate>();

    //------------------------------------------------------------
    // 初期化.
    //------------------------------------------------------------

    // Use this for initialization.
    void Start()
    {
        // The lookups must finish before InitList, because Reset needs pool_ and the loop reads
        // arena_system_.
        GameObject obj = GameObject.Find("ArenaBoss");
        boss_ = obj.GetComponent<ArenaBoss>();
        arena_system_ = GameSystem.instance.data_system.arena_system;
        pool_ = GameSystem.instance.pool_system;

        InitList();
    }

    //------------------------------------------------------------
    // リストの初期化.
    //------------------------------------------------------------

    // ボスリスト生成.
    void InitList()
    {
        // count becomes each plate's list id, and it equals the entry's position in boss_list,
        // which PushBoss later uses as an index.
        int count = 0;
        // リストをリセット.
        Reset();
        
        foreach (ArenaBossData data in arena_system_.boss_list)
        {
            Transform plate = null;
            PoolSystem pool = null;

            pool = GameSystem.instance.pool_system;
            plate = pool.Spawn("Menu", prefab_, Vector3.zero, Quaternion.identity, null);

            ArenaBossPlate plate_param = plate.GetComponent<ArenaBossPlate>();

            // 値の設定.
            plate_param.SetPlate(count, data, PushBoss, PushDetail);

            // リストに追加.
            scroll_list_.SetList(plate);
            plate_list_.Add(plate_param);
            count++;
        }

        // 並び替え.
        scroll_list_.AlignmentList();
        scroll_list_.Reset();
    }

    // リストをリセット.
    public void Reset()
    {

        // 全て消して.
        foreach (ArenaBossPlate plate in plate_list_)
        {
            // The plates are despawned first and the tracking list cleared afterwards, so calling
            // Reset twice does not despawn a plate twice.
            pool_.Despawn("Menu", plate.transform, 0f);
        }
        plate_list_.Clear();
    }

    //------------------------------------------------------------
    // ボス選択時のコールバック.
    //------------------------------------------------------------
    public void PushBoss(ArenaBossPlate plate, int number)
    {
        boss_.PushBoss(number);
    }

    public void PushDetail(ArenaBossPlate plate, int number)
    {
    }
}
