/*
 * Result popup for receive-all: Initialize turns the server response into one list of items, sets
 * the window size, scroll bar and message key by whether the list is empty, and the endless scroll
 * fills one icon per entry. The scroll controller is set up on spawn and cleared on despawn, and
 * the back key closes the popup the same way as the close button.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Object = UnityEngine.Object;
using WebClient;
using WebClient.Struct;
using WebClient.API.gift;
using Common.UI;

/// <summary>
/// [flow]画面の一括GET用ポップアップ
/// </summary>
public class OpenLumpPopup : PopupBase {

  [SerializeField]
  GiftItemIcon icon_prefab_;

  [SerializeField]
  UIScrollView scroll_view_;

  /// <summary>
  /// アイコン設置用の親
  /// </summary>
  [SerializeField]
  EndlessScroll container_;

  [SerializeField]
  EndlessScrollElementController element_controller_;
   
  /// <summary>
  /// テキスト
  /// </summary>
  [SerializeField]
  LocalizeUILabel recieve_result_text_;

  /// <summary>
  /// "%d種類のアイテムを受け取りました"
  /// </summary>
  [SerializeField]
  string  text_key_recieved_;

  /// <summary>
  /// "対象となるアイテムがありません"
  /// </summary>
  [SerializeField]
  string  text_key_no_gift_;

  /// <summary>
  /// "所持限度数に達している"物が含まれています。
  /// </summary>
  [SerializeField]
  string text_key_full_inventory_;

  [SerializeField, HeaderAttribute("無限ループで使いまわすプレハブの数")]
  int number_of_list_prefab_;
  /// <summary>
  /// One entry per icon row, built by Initialize and read by OnInitializeItem.
  /// </summary>
  List<Transform> spawned_children_;

  /// <summary>
  /// アイコンの一覧だけ保持しておく
  /// </summary>
  List<ItemInfo> recieved_item_list_;
  

	[SerializeField]
	MenuWindowBase menu_window_;

	/// <summary>
	/// 結果画面に遷移したときに大きいプレハブ
	/// </summary>
	[SerializeField]
	Vector2 size_when_recieved_;

	/// <summary>
	/// 結果画面で0件の時の小さいプレハブ
	/// </summary>
	[SerializeField]
	Vector2 size_when_no_gift_;

  public void Initialize(getAllResponse response) {
    // Stackable items are merged by id with their counts summed (entries of the same id with
    // counts 3 and 2 become one entry with 5), then non-stackable items are added one by one, then
    // each equipment entry is converted to an item.
    recieved_item_list_ = response.item_info.
      /*スタックできるアイテム*/
        Where(info => Utility.IsStackable(info.id)).GroupBy(info => info.id).Select(grouped => {
          var one = new WebClient.Struct.ItemInfo();
          one.id = grouped.Key;
          one.cnt = grouped.Sum(info => info.cnt);
          return one;
        }).
        /*追加でメモリア・コスチュームアイテム*/
        Concat(response.item_info.Where(info => !Utility.IsStackable(info.id))).
        /*武器（メモリ―）も*/
        Concat(response.memoria_info.Select(memoria => MailboxAPI.MailDataExtension.ToItemInfo(memoria))).
      ToList();

		// A non-empty list gets the large window, a visible scroll bar and a jump to the first
		// row; an empty one gets the small window and no scroll bar.
		if (recieved_item_list_.Count > 0) {
			menu_window_.SetSize ((int)size_when_recieved_.x, (int)size_when_recieved_.y);
			scroll_view_.verticalScrollBar.gameObject.SetActive (true);
			//コンテンツの数を限定
			element_controller_.SetRange(0, recieved_item_list_.Count);

			container_.WarpTo(0);
		}else{
			menu_window_.SetSize ((int)size_when_no_gift_.x, (int)size_when_no_gift_.y);
			scroll_view_.verticalScrollBar.gameObject.SetActive (false);
		}

		// Empty lists show the no-gift text, others the received text.
		recieve_result_text_.Key = recieved_item_list_.Count <= 0 ? text_key_no_gift_ : text_key_recieved_;
  }

  protected override void OnSpawned() {
    base.OnSpawned();
    // Set up on spawn so that Initialize, called after spawning, finds the controller ready.
    element_controller_.Initialize(OnInitializeItem,OnSpawnElement,string.Empty);
  }

  /// <summary>
  /// 生成された時の追加処理
  /// </summary>
  void OnSpawnElement(GameObject spawned) {
    // Adds a drag scroll component when the spawned icon lacks one, so dragging on any icon
    // scrolls the popup's view.
    var component = spawned.GetComponent<UIDragScrollView>() ?? spawned.gameObject.AddComponent<UIDragScrollView>();
    component.scrollView = scroll_view_;
  }

  protected override void OnDespawned() {
    base.OnDespawned();

    element_controller_.Clear();
  }

  void OnInitializeItem(GameObject target, int object_index, int real_index) {
    // Icons outside the current list are left as they are.
    if (recieved_item_list_ == null
      || real_index < 0
      || real_index >= recieved_item_list_.Count) {
      return;
    }

    var info = recieved_item_list_[real_index];
    // The stackable flag is passed so the icon can treat stackable and single items differently.
    target.GetComponent<GiftItemIcon>().Initialize(info.id,info.cnt, Utility.IsStackable(info.id));
  }
  
  void OnPushClose() {
		base.Close ();
  }

  protected override void OnBackKey ()
  {
    // The back key follows the same close path as the close button.
    OnPushClose();
  }

}
