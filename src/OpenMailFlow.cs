/*
 * Opens one mailbox entry that the Lua side selects by gift id. OpenFlow picks the ticket or the
 * ordinary open API from the gift's first item. On success, OnOpenSucceeded plays the acquisition
 * effect and shows a gift or mail popup. It then refreshes user data, updates the cached stamina,
 * battle point, gem and equipment values, and waits for the popup to close. Each path ends in
 * NextState, except a closed mail popup that requires deletion, which only re-enables buttons.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class OpenMailFlow : MenuPrefabBase, ILuaMessageReciever
{
  /// <summary>
  /// Contract for the popups: Initialize receives the gift and mail data, Open shows the popup, and
  /// is_mail_opening is polled until it turns false.
  /// </summary>
  public interface IDisplayMail
  {
    void Initialize(WebClient.Struct.GiftData gift, WebClient.Struct.MailData mail);
    bool is_mail_opening { get; }
    void Open();
  }

  [SerializeField, HeaderAttribute("IDisplayMail")]
  MailPopup    mail_popup_ = null;
  [SerializeField, HeaderAttribute("IDisplayMail")]
  GiftPopup    gift_popup_ = null;

  [Header("IDisplayMail"), SerializeField]
  GiftPopup inventory_is_full_popup = null;

  GameSystem game_system;
  MailListHolder mail_holder;
  MailboxMain mailbox_main;

  MailboxMain main_;
  getUserDataAPI user_data_api_;

  void Awake()
  {
    this.game_system = GameSystem.instance;

    var root_objects_of_scene = Utility.RootObjectsOfScene;
    this.mail_holder = Utility.GetComponentInGroup<MailListHolder>(root_objects_of_scene);
    this.mailbox_main = Utility.GetComponentInGroup<MailboxMain>(root_objects_of_scene);
  }

  public void OnRecieveLuaMessage(string message)
  {
    int gift_id;
    // A non-numeric message is logged, and the flow moves to the next state without opening
    // anything.
    if (int.TryParse(message, out gift_id))
    {
      this.StartCoroutine(this.OpenFlow(gift_id));
      return;
    } 
    else
    {
      Debug.LogError(string.Format(
        "Try to open mail, but invalid message \"{0}\" was passed from Lua.",
        message
      ));

      this.NextState();
    }
  }

  IEnumerator OpenFlow(int gift_id)
  {
    this.button_system.state = ButtonState.Off;
    this.loading.play();

    var open_target_gift = this.mail_holder.UnsortedMailList.Find((gift) =>
    {
      return gift.gift_id == gift_id;
    });

    // メダル引き換え券フラグ（アイテムでなかった場合を含む）を立てる
    bool open_as_gatsha = open_target_gift.has_item
      ? Utility.GetItemKind(open_target_gift.item_info[0].id) == GameDefine.ITEM_KIND.ITEM_KIND_TICKET
      : false;

    // Only the first item decides: a ticket kind uses OpenAsGatshaAPI, and gifts without items
    // always use OpenSingleAPI.
    I_APICommon api_interface;

    if (open_as_gatsha)
    {
      var open_as_gatsha_api = new MailboxAPI.OpenAsGatshaAPI();
      open_as_gatsha_api.Request(gift_id);
      api_interface = open_as_gatsha_api;
    }
    else
    {
      var open_api = new MailboxAPI.OpenSingleAPI();
      open_api.Request(gift_id);
      api_interface = open_api;
    }

    // Both APIs are waited on and checked for errors through I_APICommon, and are cast back only
    // to read the typed response.
    yield return api_interface.WaitForEnd();

    // 処理の結果
    if (!api_interface.is_error)
    {
      WebClient.Struct.MailData result_mail_data;

      if(open_as_gatsha)
      {
        result_mail_data = (api_interface as MailboxAPI.OpenAsGatshaAPI).response.mail_data;
      }
      else
      {
        result_mail_data = (api_interface as MailboxAPI.OpenSingleAPI).response.mail_data;
      }

      this.StartCoroutine(this.OnOpenSucceeded(result_mail_data));
    }
    else
    {
      this.StartCoroutine(this.OnOpenFailed(api_interface.error_info));
    }
  }

  IEnumerator OnOpenSucceeded(WebClient.Struct.MailData res_mail_data)
  {
    // The popup's gift data is found by matching gift_id against the returned mail_id.
    var gift_data = this.mail_holder.UnsortedMailList.Find((gift) =>
    {
      return gift.gift_id == res_mail_data.mail_id;
    });

    yield return this.StartCoroutine(
      this.mailbox_main.StartFirstGettingProduction(res_mail_data.memoria_info)
    );

    // Mail with items gets the gift popup and plain mail gets the mail popup; the cast to
    // MailPopup further down relies on this.
    var spawn_prefab_for_result = res_mail_data.has_item ?
      this.gift_popup_.transform :
      this.mail_popup_.transform;

    // ポップアップ生成
    var spawned = this.game_system.pool_system.Spawn(
      "Menu",
      spawn_prefab_for_result,
      Vector3.zero,
      Quaternion.identity,
      this.transform.parent
    );
    spawned.localPosition = Vector3.zero;

    // ポップアップの初期化と表示
    var mail_interface = spawned.GetComponent<IDisplayMail>();
    mail_interface.Initialize(gift_data, res_mail_data);

    if(main_ == null)
    {
      main_ = GameObject.Find("/MailboxMain").GetComponent<MailboxMain>();
    }

    // The loading display stays up until this user data request ends, and only then does the popup
    // open.
    user_data_api_ = new getUserDataAPI();
user_data_api_.Request();
while (true) 
{

	if (user_data_api_.is_end)	{ break; }
	yield return null;
}

    this.loading.end();
    mail_interface.Open();

    // メールにアイテム（ジェム、メモリア）が入っていた場合
    // メニュー画面に戻った際、反映した数値が正しくみえるように、menu_param等を書き換える
    var kind = 0;
    var user = GameSystem.instance.data_system.user_param;
    foreach (var info in res_mail_data.item_info)
    {
      // The third character of the item id picks the kind: id 12900001 gives "9", which refreshes
      // stamina. Ids shorter than three characters make Substring throw.
      kind = int.Parse(info.id.ToString().Substring(2, 1));
      // スタミナ回復
      if (kind == 9)
      {
        main_.stamina.SetParam(user);
      }
      //ﾊﾞﾄﾙﾎﾟｲﾝﾄ
      else if (kind == 8)
      {
        main_.battle_poiont.SetParam(user);
      }
      else if (kind == 1)
      {
        //ジェム
        main_.jem.SetParam(user);
      }
    }
    var equip_param = new UserEquipParam();
    // Memoria of item_type 3 and 2 are appended to the cached weapon and costume lists, and other
    // types are skipped.
    foreach(var equip in res_mail_data.memoria_info)
    {
      if(equip.item_type == 3) //武器
      {
        equip_param = new UserEquipParam(equip);
        
        user.weapon_list.Add(equip_param);
      }
      else if(equip.item_type == 2) //衣装
      {
        equip_param = new UserEquipParam(equip);
        
        user.costume_list.Add(equip_param);
      }
    }

    // メールが閉じられるまで待機
    yield return new WaitWhile(()=>{return mail_interface.is_mail_opening;});
    this.game_system.pool_system.Despawn("Menu", spawned, 0.0f);

    // 現在開いているメールにアイテムが無い場合、強制削除されて先頭に戻されるので
    // ボタンを有効にして終了
    if (!res_mail_data.has_item 
      && (mail_interface as MailPopup).is_deletion_required
    )
    {
      // In this branch the flow stays in the current state and only the buttons are re-enabled;
      // NextState is not called.
      this.game_system.button_system.state = ButtonState.Normal;
      yield break;
    }

    // 次のステートへ
    this.NextState();
  }

  IEnumerator OnOpenFailed(WebClient.API.ErrorClass error)
  {
    // Hides the loading display and moves straight to the next state.
    this.loading.end();
    NextState();
    yield break;
  }

  IEnumerator DeleteFlow(int gift_id)
  {
    var prev_state = this.button_system.state;
    this.button_system.state = ButtonState.Off;
    this.loading.play();

    var api = new MailboxAPI.DeleteSingleAPI();
    api.Request(gift_id);
    yield return api.WaitForEnd();

    this.loading.end();
    // Restores the button state captured before the delete rather than forcing Normal.
    this.button_system.state = prev_state;
    this.NextState();
  }

  Loading loading { get { return this.game_system.loading; } }
  ButtonSystem button_system { get { return this.game_system.button_system; } }
}
