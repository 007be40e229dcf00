/*
 * Runs the receive-all action of the mail screen. On spawn it locks buttons and the back key, and
 * either sends the open-all request or, when the holder's list is empty, goes straight to the
 * error path. On success it plays the first-get effects, spawns the result popup, waits for a
 * fresh user data request to end, refreshes status bars and appends new weapons and costumes to
 * the user parameters, then opens the popup. Both paths end the same way: closing the popup
 * despawns it and moves to the next state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WebClient.Struct;
using Common;

/// <summary>
/// [menu]画面の一括GET押下時挙動を管理する 
/// </summary>
public class OpenLumpFlow : MenuPrefabBase {

  [SerializeField]
  OpenLumpPopup result_popup_;

  MailboxMain mailbox_main;
  MailListHolder mail_holder;
  getUserDataAPI user_data_api_;

  void Awake() {
    // Both components are looked up among the scene's root objects once, in Awake, before any
    // request is made.
    var root_objects = Utility.RootObjectsOfScene;

    mailbox_main = Utility.GetComponentInGroup<MailboxMain>(root_objects);
    mail_holder = Utility.GetComponentInGroup<MailListHolder>(root_objects);
  }

  void OnSpawned() {
    GameSystem.instance.button_system.state = ButtonState.Off;
    GameSystem.instance.button_system.back_key.enabled = false;
    
    var container_empty = (mail_holder.SortedMailList.Count <= 0);

    if (!container_empty) {
      /*Request*/
      var open_all_api = new MailboxAPI.OpenAllAPI();
      open_all_api.Request(100);
      open_all_api.on_succeeded += (WebClient.API.gift.getAllResponse res) => {
        StartCoroutine(OnSucceeded(res));
      };
      open_all_api.on_failed += OnErrored;
    }else{
      // With nothing to receive, the request is skipped and the result popup is shown with no
      // items.
      OnErrored(null);
    }
  }

  IEnumerator OnSucceeded( WebClient.API.gift.getAllResponse in_res) {
    // The effects for newly got equipment finish before the result popup appears.
    yield return mailbox_main.StartFirstGettingProduction(in_res.memoria_info);

    /*ポップアップ・生成*/
    var spawned_popup = GameSystem.instance.pool_system.Spawn("Menu", result_popup_.transform, Vector3.zero, Quaternion.identity, transform.parent);
    spawned_popup.transform.localPosition = Vector3.zero;

    user_data_api_ = new getUserDataAPI();
    user_data_api_.Request();
    while(true){
      if(user_data_api_.is_end){
        break;
      }
      // Waits a frame at a time until the user data request reports that it has ended.
      yield return null;
    }

    int kind_num = 0 ;
    UserParam param = GameSystem.instance.data_system.user_param;

    foreach ( ItemInfo item in in_res.item_info  ){
      // The third digit of the item id chooses the bar: 9 refreshes stamina, 8 battle points and 1
      // gems, and other digits refresh nothing.
      kind_num = int.Parse( item.id.ToString().Substring(2, 1)  );

      if (  kind_num == 9 ){
          mailbox_main.stamina.SetParam(param);
      }else if (   kind_num == 8){
        mailbox_main.battle_poiont.SetParam(param);
      } else if (   kind_num == 1 ){
        mailbox_main.jem.SetParam(param);
      }
    }

    //パラメータの更新
    UserEquipParam equip_param = new UserEquipParam();
    // Only weapon and costume types are appended to the user's lists; any other item type is
    // skipped.
    foreach (EquipData equip in in_res.memoria_info ){
      //武器なら
      if ( equip.item_type  == (int)GameDefine.ITEM_TYPE.WEAPON ){
        equip_param = new UserEquipParam(equip);
        param.weapon_list.Add(equip_param);
      }
      //コスチュームなら
      else if ( equip.item_type  == (int)GameDefine.ITEM_TYPE.COSTUME ){
        equip_param = new UserEquipParam( equip );
        param.costume_list.Add(equip_param);
      }
    }
 
    var popup_component = spawned_popup.GetComponent<OpenLumpPopup>();

    // Declared as null first so the lambda can refer to itself and unregister after its one run.
    WindowCallBack on_closed = null;
    on_closed = () => {
      GameSystem.instance.pool_system.Despawn("Menu", spawned_popup, 0);
      NextState();

      /*CBを消す*/
      popup_component.close_callback -= on_closed;
    };

    /*リストの初期化*/
    popup_component.Initialize(in_res);
    /*CBを登録*/
    popup_component.close_callback += on_closed;

    popup_component.Open();
  }

  /// <summary>
  /// The error argument is not read; this path shows the same popup with an empty response, so its
  /// text reports that nothing was received.
  /// </summary>
  void OnErrored(WebClient.API.ErrorClass in_error) {
    var spawned_popup = GameSystem.instance.pool_system.Spawn("Menu", result_popup_.transform, Vector3.zero, Quaternion.identity, transform.parent);
    spawned_popup.transform.localPosition = Vector3.zero;

    var popup_component = spawned_popup.GetComponent<OpenLumpPopup>();

    var empty_info = new WebClient.API.gift.getAllResponse();
    empty_info.item_info = new List<WebClient.Struct.ItemInfo>();
    empty_info.memoria_info = new List<WebClient.Struct.EquipData>();

    WindowCallBack on_closed = null;
    on_closed = () =>{
      GameSystem.instance.pool_system.Despawn("Menu", spawned_popup, 0);
      NextState();

      /*CBを消す*/
      popup_component.close_callback -= on_closed;
    };

    /*ポップアップ初期化*/
    popup_component.Initialize(empty_info);

    /*CBを登録*/
    popup_component.close_callback += on_closed;

    popup_component.Open();
  }
}
