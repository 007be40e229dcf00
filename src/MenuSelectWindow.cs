/*
 * Builds a scrolling list of icons from a list of item ids. MakeList copies the ids into one inner
 * list of icon_id_list_. MakeIcon spawns up to seven pooled icon objects under the EndlessScroll
 * and sets the scroll's index range to cover every id. The scroll then calls OnInitializeItem to
 * bind each reused object to the id at its real index. Reset empties icon_list_ and returns
 * spawned objects to the "Menu" pool, so each rebuild starts empty. MakeIcon reads
 * icon_id_list_[0], so a MakeList overload must run before it, as both Init overloads do.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuSelectWindow : MonoBehaviour
{
    /// <summary>
    /// After either MakeList overload runs, this holds exactly one inner list, and every read goes
    /// through index 0.
    /// </summary>
    protected List<List<int>> icon_id_list_ = new List<List<int>>();

    protected PoolSystem pool_;

    [SerializeField]
    protected UILabel page_text_;

    [SerializeField]
    protected Transform icon_parent_;

    protected Transform icon_prefab_;

    /// <summary>
    /// MenuIconBase components of the objects spawned by SpawnItems, in spawn order, kept beside
    /// spawned_transforms_.
    /// </summary>
    protected List<MenuIconBase> icon_list_ = new List<MenuIconBase>();

    public float icon_space_ = 150.0f;

    [SerializeField]
    private Common.UI.EndlessScroll items_root_;
    public SelectUnitCallBack icon_call_back_;
    public int real_index_;

    /// <summary>カスタムオブジェクト名</summary>
    [SerializeField]
    protected string object_name_ = "SelectWindowObject_";

	/// <summary>
	/// Every transform taken from the "Menu" pool, kept so DespawnItems can return each one.
	/// </summary>
	private List<Transform> spawned_transforms_ = new List<Transform>();

    /// <summary>メニューPrefab</summary>
    [SerializeField]
    public GameObject menu_window_base;

    /// <summary>
    /// Reset runs before the new prefab is stored, so icons built from an earlier prefab go back to
    /// the pool first.
    /// </summary>
    protected virtual void CareateIcon(Transform prefab)
    {
        Reset();
        icon_prefab_ = prefab;
        pool_ = GameSystem.instance.pool_system;
    }

    /// <summary>
    /// Reduces each equipment entry to its instance_id and then builds the same way as the int
    /// overload.
    /// </summary>
    public virtual void Init(Transform prefab, List<UserEquipParam> item_list)
    {
        List<int> item = new List<int>();
        foreach (UserEquipParam itm in item_list)
        {
            item.Add(itm.instance_id);
        }

        MakeList(item);
        CareateIcon(prefab);
        MakeIcon();
    }

    public void Init(Transform prefab, List<int> item_list)
    {
        MakeList(item_list);
        CareateIcon(prefab);
        MakeIcon();
    }

    /// <summary>
    /// リストをアイテム数で区切ってアイコンリストに追加
    /// </summary>
    /// <param name="item_list_"></param>
    public void MakeList(List<int> item_list_)
    {
        //前の読み込み分を初期化
        icon_id_list_.Clear();

        //アイテムリスト毎に数で区切るように処理
        List<int> item = new List<int>();

        // With an empty input the inner list is empty; MakeIcon then spawns nothing and sets
        // maxIndex to -1.
        foreach (int itm in item_list_)
        {
            item.Add(itm);
        }
        //リストに追加
        icon_id_list_.Add(new List<int>(item));
    }
    public void MakeList(List<UserEquipParam> item_list)
    {
        //前の読み込み分を初期化
        icon_id_list_.Clear();

        //アイテムリスト毎に数で区切るように処理
        List<int> item = new List<int>();

        foreach (UserEquipParam itm in item_list)
        {
            item.Add(itm.instance_id);
        }
        //リストに追加
        icon_id_list_.Add(new List<int>(item));
    }

    /// <summary>
    /// Reset here and again inside SpawnItems does no harm, because the second call finds both
    /// lists already empty.
    /// </summary>
    public virtual void MakeIcon()
    {
        Reset();

        //スクロールの生成時に呼ばれる
        items_root_.onInitializeItem = OnInitializeItem;

        //アイコンの数は7つ
        SpawnItems(icon_id_list_[0].Count >= 7 ? 7 : icon_id_list_[0].Count);
        // Only min(7, id count) objects exist, and the scroll recycles them; 20 ids give 7
        // objects, and 3 ids give 3.
        items_root_.SortFromMinIndex();
        //一番最初のアイテム
        items_root_.minIndex = 0;

        // The last valid id index: with 20 ids, the scroll can reach real index 19 while reusing
        // the seven objects.
        items_root_.maxIndex = icon_id_list_[0].Count - 1;

        items_root_.WarpTo(0);

        Debug.Log("---------------------------------");
    }

    /// <summary>
    /// アイコンの再読み込みをします
    /// </summary>
    public void ResetIcon()
    {
        // Touches only the scroll; icon_id_list_ and the spawned objects stay as they are.
        items_root_.ForceUpdateItem();
    }

    /// <summary>
    /// アイコンの生成をします
    /// </summary>
    void SpawnItems(int number_of_items)
    {
        Reset();
        for (int i = 0; i < number_of_items; ++i)
        {
            Transform tr = GameSystem.instance.pool_system.Spawn("Menu",icon_prefab_, Vector3.zero, Quaternion.identity, items_root_.transform);
            // Parent and unit scale are set explicitly, so the icon sits under the scroll root at
            // scale one whatever state the pooled object had.
            tr.parent = items_root_.transform;
            tr.localScale = new Vector3(1f, 1f, 1f);
            spawned_transforms_.Add(tr);
            tr.gameObject.SetActive(true);

            icon_list_.Add(tr.GetComponent<MenuIconBase>());
        }
    }

    void DespawnItems()
    {
        foreach (var spawnedTransform in spawned_transforms_)
        {
            // Moves the object out of the scroll root and under this window before handing it back
            // to the pool.
            spawnedTransform.parent = transform;
            GameSystem.instance.pool_system.Despawn("Menu", spawnedTransform, 0f);
        }
        spawned_transforms_.Clear();
    }

    /// <summary>
    /// スクロールの生成時に呼ばれるコールバック
    /// </summary>
    /// <param name="go"></param>
    /// <param name="wrap_index"></param>
    /// <param name="real_index"></param>
    protected virtual void OnInitializeItem(GameObject go, int wrap_index, int real_index)
    {
        //---リストの配列に対して0の配列の0からスクロール数*1 1からスクロール数*2のように- 

        //今見ているスクロールのインデックス
        real_index_ = real_index;

        // real_index indexes icon_id_list_[0], and wrap_index is not read; with 7 objects and 20
        // ids, the object reused for index 12 is named prefab_12 and shows the thirteenth id.
        MenuIconBase spr = go.GetComponent<MenuIconBase>();

        go.name = icon_prefab_.name + "_" + real_index.ToString();

        //表示
        go.transform.localScale = new Vector3(1f, 1f, 1f);
        // spr is a component of go, so these two lines switch the same object off and then on
        // again.
        go.transform.gameObject.SetActive(false);
        spr.gameObject.SetActive(true);

        //0の配列のreal_index番目
        spr.InitIcon(icon_id_list_[0][real_index],0);

        spr.SetEquip();
        spr.SetOKIcon();
        spr.SetNewIcon();

        //コールバック設定
        spr.select_unit_.SetCallBack(icon_call_back_);

        //コライダーを有効に 
        spr.SetBoxColliderEnabled(true);
    }
    //ソートしたものを再読み込み
    public void ReloadIcon()
    {
        // Reaches only the spawned icons (at most seven), not every id in the list.
        foreach (var icon in icon_list_)
        {
            icon.ReloadIcon();
        }
    }
    /// <summary>
    /// アイコンを作成したリストをクリアします。
    /// </summary>
    public void Reset()
    {
        icon_list_.Clear();
        DespawnItems();
    }

    /// <summary>
    /// 作成したアイコンのリストを返します。
    /// </summary>
    /// <returns></returns>
    public List<MenuIconBase> GetIconList()
    {
        return icon_list_;
    }

    /// <summary>
    /// 当たり判定のある親オブジェクトの位置を設定します。
    /// </summary>
    /// <param name="pos"></param>
    public void SetIconPos(Vector2 pos)
    {
        // z is forced to 0 whatever the parent had before.
        icon_parent_.localPosition = new Vector3(pos.x, pos.y, 0);
    }
    public void SetIconText(SortType type)
    {
    }
}
