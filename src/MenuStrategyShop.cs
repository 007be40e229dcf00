/*
 * Shop menu state that builds the item list and hands a tapped item on to the purchase flow. Start
 * finds StrategyMain by object name and builds the list. Later spawns rebuild it, and each despawn
 * destroys the scroll list's contents. Each of the three plates is made from shop dictionary
 * entries 1 to 3 and registered both in main_.shop_plate_list and in the scroll list. A tap stores
 * the item in main_.select_item_ and moves to "Buy".
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using WebClient.Struct;
using Common.UI;
using WebClient;

/// <summary>
/// 戦略ショップのステートクラス
/// メニューとして使用しているため未実装
/// </summary>
public class MenuStrategyShop : MenuPrefabBase
{

    [SerializeField]
    private UILabel now_point_;
    [SerializeField]
    private UILabel next_point_;
    /// <summary>
    /// メニューマネージャーにあるStrategyMainを使用
    /// </summary>
    public StrategyMain main_;
    /// <summary>
    /// アイテムswitch用Prefab
    /// </summary>
    public Transform prefab_;
    /// <summary>
    /// アイテムswitchの畳み込み用ScrollList
    /// </summary>
    public ScrollList scroll_list_;

    private MenuScaleAnimation animation_;

    /// <summary>
    /// Stays false until the first InitList finishes, so OnSpawned does not build a list before
    /// Start has found StrategyMain.
    /// </summary>
    private bool first_end = false;

    void Start()
    {
        GameObject main_object = GameObject.Find("StrategyMain");
        main_ = main_object.GetComponent<StrategyMain>();
        InitList();
    }

    void OnSpawned()
    {
        if (first_end)
        {
            InitList();
        }
    }

    void OnDespawned()
    {
        scroll_list_.DestroyAll("Menu");
    }


    /// <summary>
    /// リストセットアップ
    /// </summary>
    private void InitList()
    {
        now_point_.text = GameSystem.instance.data_system.user_param.run_point.ToString();
        next_point_.text = GameSystem.instance.data_system.speedrun_system.floor_data.point.ToString();
        // i = 0, 1, 2 reads dictionary ids 1, 2, 3. MenuStrategyShopSelectWindow later indexes
        // shop_plate_list by item_id - 1, which depends on plates being added in this id order.
        // This class appends to that list and never clears it.
        for (int i = 0; i < 3; ++i)
        {
            Transform trans = null;
            PoolSystem system = null;

            system = GameSystem.instance.pool_system;

            //データ入れ込み
            StrategyShopData data = new StrategyShopData();
                data.shop_data =
                GameSystem.instance.data_system.dictionary_data_system.
                    GetStrategyShopDictionary(i + 1);

            //生成
            trans = system.Spawn("Menu", prefab_, Vector3.zero, Quaternion.identity, null);

            //セットアップ
            MenuStrategyShopPlate plate = trans.GetComponent<MenuStrategyShopPlate>();
            // PushItem is the tap callback, and main_ lets the plate check party HP when graying
            // out.
            plate.SetPlate(data, PushItem, main_);

            //リスト登録
            main_.shop_plate_list.Add(plate);
            scroll_list_.SetList(trans);
        }

        //アニメーションが可能になった時待機
        if (animation_ == null)
        {
            // Looked up only once; without a MenuScaleAnimation no waiting coroutine runs and only
            // the single alignment below happens.
            animation_ = GetComponent<MenuScaleAnimation>();
        }

        if (animation_ != null)
        {
            StartCoroutine(WaitAnimation());
        }

        //アライン
        scroll_list_.AlignmentList();
        first_end = true;
    }

    /// <summary>
    /// アイテムがタップされた際のコールバック
    /// </summary>
    /// <param name="data">StrategyShopData型であったアイテム情報</param>
    public void PushItem(StrategyShopData data)
    {
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
        // The Buy-side windows read the chosen item from main_.select_item_.
        main_.select_item_ = data;
        NextState("Buy");
    }

    /// <summary>
    /// 戻るボタンに設定して下さい
    /// </summary>
    public void PushBack()
    {
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0003");
        NextState("Back");
    }

    /// <summary>
    /// リストアプレート削除されたら再アライン
    /// </summary>
    /// <returns></returns>
    IEnumerator WaitAnimation()
    {
        // Realigns on every frame while the scale animation runs and once more after it ends, so
        // the list settles at the final scale.
        while (true)
        {
            if (animation_.isEnd())
            {
                break;
            }
            else{
                scroll_list_.AlignmentList();
            }

            yield return null;
        }

        scroll_list_.AlignmentList();
    }
}
