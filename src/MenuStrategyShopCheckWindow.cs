/*
 * Purchase confirmation state. Awake switches buttons off. OnSpawned finds StrategyMain, spawns a
 * check plate under this window at the prefab's local position and fills it with
 * main_.select_item_. It then shows the user's run points, the bought count and the price from the
 * product list, and sets buttons to Popup. OK switches buttons off and moves to "Next"; Back
 * restores Window buttons and moves to "Back". OnDespawned returns the spawned plate to the pool.
 */
using UnityEngine;

/// <summary>
/// ショップ購入確認ウィンドウ
/// </summary>
public class MenuStrategyShopCheckWindow : MenuPrefabBase
{
    //生成する　CheckPlate格納用Transform
    [SerializeField]
    private Transform spawn_obj_;

    //使用ハートの数
    [SerializeField]
    private UILabel use_item_count_;

    //今持っているアイテムの数
    [SerializeField]
    private UILabel item_count_;

    //買うアイテムの数
    [SerializeField]
    private UILabel need_item_count_;

    private PoolSystem pool_;
    private StrategyMain main_;
    private Transform spawn_;

    void Awake()
    {
        pool_ = GameSystem.instance.pool_system;
        GameSystem.instance.button_system.state = ButtonState.Off;
    }

    void OnSpawned()
    {
        GameObject main_object = GameObject.Find("StrategyMain");
        main_ = main_object.GetComponent<StrategyMain>();

        pool_ = GameSystem.instance.pool_system;
        // Spawned under this window, then placed at the local position the template object has.
        spawn_ = pool_.Spawn("Menu", spawn_obj_, new Vector3(), new Quaternion(), transform);
        spawn_.localPosition = spawn_obj_.localPosition;
        spawn_.localScale = Vector3.one;

        //情報設定
        MenuStrategyCheckPlate plate = spawn_.GetComponent<MenuStrategyCheckPlate>();
        plate.SetPlateData(main_.select_item_);

        //各カウントをセット
        use_item_count_.text = GameSystem.instance.data_system.user_param.run_point.ToString();
        item_count_.text = main_.select_item_.buy_num.ToString();
        // The price comes from the product-list row at item_id - 1, the same indexing that
        // MenuStrategyCheckPlate and MenuStrategyShopPlate use.
        need_item_count_.text = GameSystem.instance.data_system.speedrun_system.menuGetProductListAPI.Response.shop_item_list[main_.select_item_.shop_data.item_id-1].pay_count.ToString();

        GameSystem.instance.button_system.state = ButtonState.Popup;
    }

    void OnDespawned()
    {
        // spawn_ is null only if the window is despawned before any OnSpawned.
        if (spawn_ != null)
        {
            pool_.Despawn("Menu", spawn_);
        }
    }

    /// <summary>
    /// 確認ウィンドウOKボタンのコールバック
    /// </summary>
    public void PushOKButton()
    {
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0002");
        GameSystem.instance.button_system.state = ButtonState.Off;
        NextState("Next");
    }

    /// <summary>
    /// 確認ウィンドウ取り消しボタンコールバック
    /// </summary>
    public void PushBackButton()
    {
        GameSystem.instance.sound_ctrl.PlaySE("se_co_0003");
        GameSystem.instance.button_system.state = ButtonState.Window;
        NextState("Back");
    }


}
