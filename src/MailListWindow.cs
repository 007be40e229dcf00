/*
 * Keeps the mail list on the right of the mail screen in step with the MailListHolder found in a
 * parent object. On spawn it builds one hidden template that holds an instance of each assigned
 * prefab (gift and mail) and hands it to the endless scroll controller, which copies it for every
 * visible row. Update compares the holder's data and order version numbers with the last ones seen
 * and rebuilds the list when either changes. Each row shows the gift or plain-mail child according
 * to the entry, and a click on a row moves the menu state on with the gift id.
 */
using UnityEngine;
using System.Collections.Generic;
using WebClient;
using Common.UI;
using tm.Extensions;

/// <summary>
/// メール画面の右側にある、メール一覧を操作する
/// </summary>
public class MailListWindow : MenuPrefabBase {
  /// <summary>
  /// Format of the state message sent on a click: gift id 42 becomes "OPEN_ID:42".
  /// </summary>
  public const string kBack_message_format = "OPEN_ID:{0}";

  /// <summary>
  /// Child names recorded from the instances in the template; OnInitializeItem finds the children
  /// by these names, so each stays empty when its prefab is not assigned.
  /// </summary>
  string gift_prefab_name_ = string.Empty;
  string mail_prefab_name_ = string.Empty;

  [SerializeField]
  EndlessScroll items_root_;
  [SerializeField]
  EndlessScrollElementController element_controller_;
  [SerializeField]
  UIScrollView scroll_view_;
  [SerializeField]
  GameObject gift_prefab_;
  [SerializeField]
  GameObject mail_prefab_;

  /// <summary>
  /// Last version numbers the list was built from; Update compares them with the holder's to decide
  /// whether to rebuild.
  /// </summary>
  MailListHolder manager_;
  int my_list_version_;
  int my_order_version_;

  /// <summary>
  /// Sorted snapshot taken at the last rebuild; rows are filled from this list, not from the holder
  /// directly.
  /// </summary>
  List<WebClient.Struct.GiftData> showing_mail_list_;

  /// <summary>
  /// 指定UIプレハブをインスタンス化し、名前とプレハブ固有変数を取得する
  /// </summary>
  /// <returns>UIプレハブ</returns>
  GameObject ConstructUIPrefab() {
    GameObject ret = new GameObject();
    ret.name = "MailPrefab";

    var root_t = ret.transform;

    /*put prefabs in ret*/
    System.Func<GameObject, string> InstantiateAndAssignScroll = (prefab) => {
      // Instantiate names each copy itself, so the returned instance name, not the prefab name, is
      // what the rows must search for.
      var instant = Instantiate(prefab);
      instant.transform.parent = root_t;

      var component = instant.GetComponent<IMailPrefabComponent>();
      // Rows share the window's scroll view so that dragging on a row scrolls the list.
      component.drag_scroll_view.scrollView = scroll_view_;
      return instant.name;
    };

    if (gift_prefab_ != null){
      gift_prefab_name_ = InstantiateAndAssignScroll(gift_prefab_);
    }
    if (mail_prefab_ != null) {
      mail_prefab_name_ = InstantiateAndAssignScroll(mail_prefab_);
    }

    /*ret transform setting*/
    root_t.SetParent(transform.parent, false);
    // Places the template far from the visible area, since it stays in the scene as the source for
    // the scroll copies.
    root_t.localPosition = new Vector3(10000, 10000); /*ダミー預かり 手が出てる*/

    return ret;
  }

  void OnSpawned() {
    manager_ = GetComponentInParent<MailListHolder>();

    //EndlessScroller initialize
    var ui_prefab = ConstructUIPrefab();
    // Every copy the controller spawns gets its click handlers bound to OnClickMail and is then
    // made active, because the template it copies from may be inactive.
    element_controller_.Initialize(OnInitializeItem, (spawned_go) => {

      foreach(var i in spawned_go.GetComponentsInChildren<IMailPrefabComponent>()){
        i.on_click = OnClickMail;
      }
			spawned_go.gameObject.SetActive(true);
    }, string.Empty);
    // Set after Initialize; the controller clones this template for every row.
    element_controller_.object_to_spawn_ = ui_prefab;

    // Starting equal to the holder means no rebuild happens until the holder bumps one of its
    // versions.
    my_list_version_ = manager_.list_data_version;
    my_order_version_ = manager_.list_order_version;
  }

  void OnDespawned() {
    // Rows are cleared before the template they were copied from is destroyed.
    element_controller_.Clear();
    Destroy(element_controller_.object_to_spawn_);
    element_controller_.object_to_spawn_ = null;
  }

  void Update() {
    bool reflesh_enable = (my_list_version_ != manager_.list_data_version);
    bool order_reflesh_enable = (my_order_version_ != manager_.list_order_version);

    /*メールのゲット処理をした場合*/
    if (reflesh_enable || order_reflesh_enable ) {
      // RefleshList runs before the versions are updated, so it still sees the old data version
      // when it chooses between warping to the top and redrawing in place.
      RefleshList();
      my_list_version_ = manager_.list_data_version;
      my_order_version_ =  manager_.list_order_version;
    }
  }

  /// <summary>
  /// [menu]画面にある、メールオープン用ポップアップを開く用のコールバック
  /// </summary>
  void OnClickMail(int gift_id) {
    // The back key stays off while the opening flow runs, leaving the next state in control of it.
    GameSystem.instance.button_system.back_key.enabled = false;
    NextState(string.Format(kBack_message_format,gift_id));
    Debug.Log("open giftID=" + gift_id.ToString().Large());
  }

  /// <summary>
  /// 順番を更新してリロードする
  /// </summary>
  void RefleshList() {
    //並び順
    showing_mail_list_ = manager_.SortedMailList;

    //アイテム数
    element_controller_.SetRange(0, showing_mail_list_.Count);

    // The item range is set first so that the warp or forced redraw below fills exactly one row
    // per mail.
    Debug.Log("refleshed! num of mail:" + showing_mail_list_.Count);

    // When the recorded data version is still 0 (the first rebuild after spawn), the list jumps to
    // the top; later rebuilds keep the scroll position and only redraw the rows.
    if (my_list_version_ == 0) {
      items_root_.WarpTo(0);
    }else{
      items_root_.ForceUpdateItem();
    }

    // Buttons are turned back on once the list is rebuilt.
    GameSystem.instance.button_system.state = ButtonState.Normal;
  }


  /// <summary>
  /// コンテンツ（ゲームオブジェクト）を初期化する
  /// </summary>
  /// <param name="go">Target.</param>
  /// <param name="wrap_index">Wrap index.</param>
  /// <param name="real_index">Real index.</param>
  void OnInitializeItem(GameObject go, int wrap_index, int real_index) {
    // Rows outside the current snapshot are left as they are.
    if (showing_mail_list_ == null 
      || real_index < 0 
      || real_index >= showing_mail_list_.Count ) {
      return;
    }

    var info = showing_mail_list_[real_index];

    /*コスチューム付きプレハブの処理*/
    {
      // A row holds both children; the one matching has_item is shown and filled, and the other is
      // hidden below, so a reused row never shows both.
      string prefab_name = info.has_item ? gift_prefab_name_ : mail_prefab_name_;
      var target = go.transform.FindChild(prefab_name).gameObject;
      if (target != null) {
        target.SetActive(true);

        var component = target.GetComponent<IMailPrefabComponent>();
        component.UpdateInformation(info, manager_.response_recieved_time_);
      }
    }

    /*もしなければの処理*/
    {
      string prefab_name = info.has_item ? mail_prefab_name_ : gift_prefab_name_;
      var target = go.transform.FindChild(prefab_name).gameObject;
      if (target != null) {
        target.SetActive(false);
      }
    }
  }

  /// <summary>
  /// Contract each row prefab must meet: the window sets on_click and the drag scroll view, and
  /// fills it through UpdateInformation.
  /// </summary>
  public interface IMailPrefabComponent {
    Vector2 prefab_size {
      get;
    }

    System.Action<int> on_click{
      get;
      set;
    }

    MenuDragScrollView drag_scroll_view{
      get;
    }

    void UpdateInformation(WebClient.Struct.GiftData source, float response_recieved_time);
  }

}
