/*
 * Runs in-app purchases of consumable products through Unity IAP and settles each one with the
 * game's server before confirming it to the store. Init registers products and starts store
 * initialization. OnInitialized then runs CheckAllReceipt, which replays each product still
 * holding a receipt through paymentCoroutine, refreshes user data and only then marks the system
 * ready. PurchaseItem starts a purchase, ProcessPurchase leaves it pending, and payment() sends
 * the receipt to the server and confirms the purchase through PurchaseComplate. Callers poll the
 * public flags, above all is_end, which Init, PurchaseItem, payment and RestoreTransactions clear
 * and later callbacks or coroutines set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

using LitJson;

public class PurchaseSystem : MonoBehaviour, IStoreListener
{
  //-----------------------------------------------------------------------------
  // const & readonly
  //-----------------------------------------------------------------------------
  private const string apikey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";


  //-----------------------------------------------------------------------------
  // struct
  //-----------------------------------------------------------------------------
  [System.Serializable]
  public class ProductData
  {
    /// <summary>
    /// Passed to AddProduct as the product's cross-store id. id_ and store_ form the store-specific
    /// id and its store name, and id_ is also the key for duplicate checks in Init and for lookups
    /// in PurchaseItem.
    /// </summary>
    public string       name_;
    public string       id_;
    public string       store_;
  }

  //-----------------------------------------------------------------------------
  // variable
  //-----------------------------------------------------------------------------
  private List<ProductData> product_data_ = new List<ProductData>();

  public IStoreController controller
  {
    get
    {
      return controller_;
    }
  }
  /// <summary>
  /// Set in OnInitialized and null until then, so PurchaseItem and PurchaseComplate depend on
  /// initialization having finished.
  /// </summary>
  private IStoreController controller_ = null;
  /// <summary>
  /// Used only by RestoreTransactions, and it stays null until OnInitialized runs.
  /// </summary>
  private IAppleExtensions apple_extensions_ = null;

  /// <summary>
  /// Completion flag shared by every operation. Callers wait for it to become true and then read
  /// is_failed, is_payment or is_restored.
  /// </summary>
  private bool is_end_ = false;
  public bool is_end
  {
    get
    {
      return is_end_;
    }
  }

  /// <summary>
  /// Set only at the end of CheckAllReceipt. PurchaseItem refuses every request while it is false,
  /// including after OnInitializeFailed.
  /// </summary>
  private bool is_init_ = false;
  public bool is_init
  {
    get
    {
      return is_init_;
    }
  }

  /// <summary>
  /// Set when initialization ends, whether it succeeded or failed. Once it is true, Init returns at
  /// once, so no products can be added afterwards.
  /// </summary>
  private bool is_init_end_ = false;
  public bool is_init_end
  {
    get
    {
      return is_init_end_;
    }
  }

  /// <summary>
  /// True only while CheckAllReceipt replays a stored receipt. paymentCoroutine checks it first, so
  /// those replays are confirmed without the retry or the purchase report.
  /// </summary>
  private bool is_process_receipt_ = false;

  private bool is_purchase_ = false;
  public bool is_purchase
  {
    get
    {
      return is_purchase_;
    }
  }

  private bool is_restored_ = false;
  public bool is_restored
  {
    get
    {
      return is_restored_;
    }
  }

  /// <summary>
  /// Set by OnInitializeFailed and OnPurchaseFailed, and set or cleared by paymentCoroutine from
  /// the server result. Init clears it.
  /// </summary>
  private bool is_failed_ = false;
  public bool is_failed
  {
    get
    {
      return is_failed_;
    }
  }

  /// <summary>
  /// True after paymentCoroutine granted a purchase; false when the server reported a restore
  /// instead.
  /// </summary>
  private bool is_payment_ = false;
  public bool is_payment
  {
    get
    {
      return is_payment_;
    }
  }

  /// <summary>
  /// Raw store receipt that paymentCoroutine sends to the server. It is filled by ProcessPurchase
  /// or by CheckAllReceipt.
  /// </summary>
  private string receipt_ = string.Empty;
  public string receipt
  {
    get
    {
      return receipt_;
    }
  }

  /// <summary>
  /// Store id sent with the payment log request. It is set by PurchaseItem or parsed from a stored
  /// receipt.
  /// </summary>
  private string product_id_ = string.Empty;
  public string product_id
  {
    get
    {
      return product_id_;
    }
  }

  /// <summary>
  /// Purchase still pending at the store. PurchaseComplate confirms it and sets this back to null.
  /// </summary>
  private Product purchased_product_ = null;
  public Product purchased_product
  {
    get
    {
      return purchased_product_;
    }
  }

  /// <summary>
  /// Shop entry chosen in PurchaseItem. Its pay_count is reported after a successful payment, so it
  /// must be set before a normal payment runs.
  /// </summary>
  private WebClient.Struct.ShopItemData select_item_ = null;
  public WebClient.Struct.ShopItemData select_item
  {
    get
    {
      return select_item_;
    }
  }

  /// <summary>
  /// Cleared by ProcessPurchase and sent together with the receipt to the payment API.
  /// </summary>
  private string developer_payload_ = string.Empty;
  public string developer_payload
  {
    get
    {
      return developer_payload_;
    }
  }

  /// <summary>
  /// Server requests that paymentCoroutine awaits in sequence: the log request first, then the
  /// receipt request.
  /// </summary>
  private paymentLogSetAPI log_api_ = new paymentLogSetAPI();
  private paymentGooglePlayAPI api_ = new paymentGooglePlayAPI();

  ConfigurationBuilder builder_ = null;

  //-----------------------------------------------------------------------------
  // method
  //-----------------------------------------------------------------------------
  public void Init( List<ProductData> in_data_list )
  {
    // Once initialization has finished, successfully or not, further calls do nothing.
    if( is_init_end_ == true )
    {
      return;
    }

    {
      string  log_str;

      log_str   = "*** " + this.GetType().ToString() + ".Init\n";
      Debug.Log( log_str );
    }

    // Reset before the store answers; OnInitialized or OnInitializeFailed sets the end flags
    // again.
    is_init_end_    = false;
    is_end_         = false;
    is_init_        = false;
    is_failed_      = false;
    purchased_product_ = null;

    // builder_ の作成はアプリ起動中に一度しか行ってはならない
    //
    if( builder_ == null )
    {
      Debug.Log( "builder_ == null" );
      StandardPurchasingModule    module;
      module = StandardPurchasingModule.Instance();
      builder_ = ConfigurationBuilder.Instance( module );

      //--------------------------------------------------
      // Google Play の商品（Android）
      //--------------------------------------------------
      builder_.Configure<IGooglePlayConfiguration>().SetPublicKey( apikey );
    }

    //--------------------------------------------------
    // 取得商品の処理
    //--------------------------------------------------
    foreach( var Data in in_data_list )
    {
      // A product whose id_ is already registered is skipped, so repeated calls add only new ids.
      // Example: registering a, b and then a, c adds only c on the second call.
      bool  is_same = false;
      foreach( var regist_data in product_data_ )
      {
        if( Data.id_ == regist_data.id_ )
        {
          is_same = true;
        }
      }
      if( is_same == false )
      {
        product_data_.Add( Data );

        // Every product is registered as consumable. PurchaseItem assumes controller_.products.all
        // lists products in the same order as product_data_.
        builder_.AddProduct( Data.name_, ProductType.Consumable, new IDs() { { Data.id_, Data.store_ } } );
      }
    }

    // Asynchronous; the store answers through OnInitialized or OnInitializeFailed.
    UnityPurchasing.Initialize( this, builder_ );
    return;
  }

  /// <summary>
  /// 初期化が完了したときに呼ばれます。
  /// </summary>
  /// <param name="in_controller"></param>
  /// <param name="in_extensions"></param>
  public void OnInitialized( IStoreController in_controller, IExtensionProvider in_extensions )
  {
    {
      string  log_str;

      log_str   = "*** " + this.GetType().ToString() + ".OnInitialized\n";
      Debug.Log( log_str );
    }

    controller_ = in_controller;
    apple_extensions_ = in_extensions.GetExtension<IAppleExtensions>();

    {
      // Initialization is not reported complete here. CheckAllReceipt sets the ready flags after
      // it has settled the leftover receipts.
      StartCoroutine( CheckAllReceipt() );
    }

    return;
  }

  private IEnumerator CheckAllReceipt()
  {
    {
      // Each product that arrives with a receipt is replayed through paymentCoroutine one at a
      // time, and each replay is waited for before the next starts.
      foreach( Product Product in controller_.products.all )
      {
        if( Product.receipt != null )
        {
          // The receipt is read as nested JSON: its Payload field is a JSON string whose json
          // field is another JSON string holding productId.
          LitJson.JsonData  receipt_data  = JsonMapper.ToObject( Product.receipt );
          LitJson.JsonData  payload       = JsonMapper.ToObject( (string)receipt_data["Payload"] );
          LitJson.JsonData  content       = JsonMapper.ToObject( (string)payload["json"] );

          string productId  = (string)content["productId"];

          product_id_   = productId;
          purchased_product_ = Product;
          receipt_ = Product.receipt;
          // Flags are reset and is_process_receipt_ is set so that paymentCoroutine takes the
          // replay branch.
          is_payment_ = false;
          is_end_ = false;
          is_restored_ = false;
          is_process_receipt_ = true;

          yield return StartCoroutine( paymentCoroutine() );

          // State is cleared after each replay so that the next product, or a later purchase,
          // starts clean.
          product_id_ = string.Empty;
          purchased_product_ = null;
          receipt_ = string.Empty;
          is_process_receipt_ = false;
          is_payment_ = false;
          is_end_ = false;
          is_restored_ = false;
        }
      }

      {
        {
          {
            // User data is refreshed once after all replays, and only after that are the ready
            // flags set.
            yield return StartCoroutine( UpdateRestore() );
          }
        }
      }

      is_end_ = true;
      is_init_       = true;
      is_init_end_   = true;
      yield break;
    }
  }

  /// <summary>
  /// 初期化に失敗した場合に呼ばれます。また、Androidで課金ができない場合も呼ばれます。
  /// </summary>
  /// <param name="error"></param>
  public void OnInitializeFailed( InitializationFailureReason error )
  {
    {
      string  log_str;

      log_str   = "*** " + this.GetType().ToString() + ".OnInitializeFailed\n";
      Debug.Log( log_str );
    }

    // Only the reason is logged; every reason ends in the same failed state below.
    switch( error )
    {
      case InitializationFailureReason.AppNotKnown:
        {
          //『IAP Catalog』の設定が間違えていないか
          string message = "Is your App correctly uploaded on the relevant publisher console?";
          Debug.Log( message );
        }
        break;

      case InitializationFailureReason.PurchasingUnavailable:
        {
          //Androidの場合、課金の機能が制限されている
          string message = "Billing disabled!";
          Debug.Log( message );
        }
        break;

      case InitializationFailureReason.NoProductsAvailable:
        {
          //処理できる商品情報がない
          string message = "No products available for purchase!";
          Debug.Log( message );
        }
        break;
    }

    // is_init_ stays false, so PurchaseItem rejects all requests. Init will not retry either,
    // because is_init_end_ is now true.
    is_init_end_  = true;
    is_end_       = true;
    is_failed_    = true;
    return;
  }

  public void RestoreTransactions()
  {
    // apple_extensions_ is set only by OnInitialized, so this needs initialization to have run.
    is_restored_ = false;
    is_end_ = false;
    apple_extensions_.RestoreTransactions( OnTransactionsRestored );
    return;
  }

  /// <summary>
  /// 購入処理
  /// </summary>
  /// <param name="args"></param>
  /// <returns></returns>
  public PurchaseProcessingResult ProcessPurchase( PurchaseEventArgs args )
  {
    {
      string    log_str;
      
      log_str   = string.Empty;
      log_str  += "*** " + this.GetType().ToString() + ".ProcessPurchase\n";
      log_str  += "----definition.id: " + args.purchasedProduct.definition.id +"\n";
      log_str  += "----definition.storeSpecificId: " + args.purchasedProduct.definition.storeSpecificId +"\n";
      log_str  += "----definition.type: " + args.purchasedProduct.definition.type +"\n";
      log_str  += "----Receipt: " + args.purchasedProduct.receipt +"\n";
      log_str  += "----transactionID: " + args.purchasedProduct.transactionID +"\n";
      Debug.Log( log_str );
    }

    // Kept until paymentCoroutine confirms it; the receipt is what the server validates.
    purchased_product_  = args.purchasedProduct;
    receipt_            = args.purchasedProduct.receipt;
    developer_payload_  = string.Empty;


    {
      Debug.Log( "Measure Event With Event Items clicked 2" );
      // Reports the purchase to an analytics service, using the localized price as both the unit
      // price and the revenue, along with the store's currency code.
      TuneSDK.TuneItem item = new TuneSDK.TuneItem("paidItem");
      item.name             = args.purchasedProduct.definition.storeSpecificId;
      item.unitPrice        = (double)args.purchasedProduct.metadata.localizedPrice;
      item.quantity         = 1;
      TuneSDK.TuneItem[] items = {item};

      var startLevelEvent = new TuneSDK.TuneEvent("purchase"); // Your event name here
      startLevelEvent.eventItems      = items; // attach items to event
      startLevelEvent.contentId       = args.purchasedProduct.definition.id; // Optional: not required for MAT reporting but recommended
      startLevelEvent.revenue         = (double)args.purchasedProduct.metadata.localizedPrice; // Optional fields for reporting revenue
      startLevelEvent.currencyCode    = args.purchasedProduct.metadata.isoCurrencyCode;

      // Parsed into Receipt only for logging.
      var receipt       = JsonMapper.ToObject<Receipt>(args.purchasedProduct.receipt);
      Debug.Log("receipt Store " + receipt.Store);
      Debug.Log("receipt TransactionID " + receipt.TransactionID);
      Debug.Log("receipt Payload " + receipt.Payload);

      TuneSDK.Tune.MeasureEvent(startLevelEvent);
    }


    // Returning Pending leaves the transaction open at the store, so the caller must run payment()
    // to settle it with the server and confirm it.
    is_purchase_ = true;
    is_end_ = true;
    return PurchaseProcessingResult.Pending;
  }

  private IEnumerator iOSCheckReceipt()
  {
    yield return StartCoroutine( paymentCoroutine() );
    yield return StartCoroutine( UpdateRestore() );

    is_purchase_ = true;
    is_end_ = true;
  }

  /// <summary>
  /// 購入失敗するとこの処理が呼ばれる
  /// </summary>
  /// <param name="item"></param>
  /// <param name="r"></param>
  public void OnPurchaseFailed( Product item, PurchaseFailureReason r )
  {
    // Store-side failures end the operation as failed, and no server call is made.
    string log_str  = string.Empty;

    log_str  += "*** " + this.GetType().ToString() + ".OnPurchaseFailed\n";
    log_str  += "Purchase failed: " + item.definition.id +"\n";
    log_str  += "" + r.ToString()  +"\n";
    Debug.Log( log_str );

    is_failed_ = true;
    is_end_ = true;
    return;
  }

  void OnTransactionsRestored( bool success )
  {
    {
      string  log_str;

      log_str   = "*** " + this.GetType().ToString() + ".OnTransactionsRestored" + ": " + success + "\n";
      Debug.Log( log_str );
    }

    // is_end_ is set only on success. After a failed restore, callers see is_restored_ instead.
    if(success == false)
    {
      is_restored_ = true;
    }
    else
    {
      is_end_ = true;
    }
  }

  public bool PurchaseItem( WebClient.Struct.ShopItemData in_item )
  {
    {
      string    log_str;

      log_str   = string.Empty;
      log_str  += "*** " + this.GetType().ToString() + ".PurchaseItem\n";

      log_str  += "is_init_:" + is_init_.ToString() + "\n";

      log_str  += "is_purchase_:" + is_purchase_.ToString() + "\n";
      Debug.Log( log_str );
    }

    // Cleared first so that a caller polling is_end waits for ProcessPurchase or OnPurchaseFailed.
    is_end_ = false;
    is_purchase_  = false;

    // 初期化済みでないと購入処理は受け付けない
    //
    if( is_init_ == true )
    {
      // count is the position in product_data_ and is used as the index into
      // controller_.products.all.
      int     count;

      {
        count = 0;
        foreach( var info in product_data_ )
        {
          // Example: with product_data_ holding ids a, b and c, a request for b reads
          // products.all[1].
          if( info.id_ == in_item.product_id )
          {
            Product     product_item;
            product_item = controller_.products.all[ count ];

            // A matching product that cannot be bought makes the loop continue. Because Init keeps
            // ids unique, the method then ends in the error path.
            if ( product_item.availableToPurchase == true )
            {
              string    log_str;

              log_str   = "--- PurchaseSystem.PurchaseItem:" + in_item.product_id + "\n";
              Debug.Log( log_str );

              product_id_ = in_item.product_id;
              select_item_ = in_item;
              // Starts the store purchase; the result arrives later through ProcessPurchase or
              // OnPurchaseFailed.
              controller_.InitiatePurchase( product_item );
              return true;
            }
          }
          count++;
        }
      }
    }
    {
      string    log_str;

      log_str   = "--- PurchaseSystem.PurchaseItem Error!!:" + in_item.product_id + "\n";
      Debug.Log( log_str );
    }
    // Returned when the system is not initialized, the id is unknown, or the product cannot be
    // bought.
    return false;
  }

  /// <summary>
  /// Called after ProcessPurchase. It resets the result flags and runs paymentCoroutine, whose end
  /// sets is_end_.
  /// </summary>
  public void payment()
  {
    is_payment_ = false;
    is_end_ = false;
    is_restored_ = false;

    StartCoroutine( paymentCoroutine() );
  }

  private IEnumerator paymentCoroutine()
  {
    {
      //--------------------------------------------------
      // 現在課金済みの通貨量を取得
      //--------------------------------------------------
      log_api_.Request( user_param.session_id, product_id_ );
      // Both requests are polled once per frame until they report their end.
      while( true )
      {
        if( log_api_.is_end == true )
        {
          break;
        }
        yield return null;
      }

      yield return null;
    }

    //--------------------------------------------------
    // 課金アイテムを処理
    //--------------------------------------------------
    api_.Request( user_param.session_id, developer_payload_, receipt_ );
    while( true )
    {
      if( api_.is_end == true )
      {
        break;
      }
      yield return null;
    }

    // A server-side restore counts as success even when is_error is set.
    if( api_.is_error == true && api_.is_restored_ == false )
    {
      is_failed_ = true;
    }
    else
    {
      is_failed_ = false;
    }


    yield return null;

    // Branch order matters: replays are handled first, then restores, then errors, then normal
    // success.
    if( is_process_receipt_ == true )
    {
      // Replays are confirmed whatever the server answered, and nothing is reported for them.
      PurchaseComplate();

      is_payment_ = true;
    }
    else if( api_.is_restored_ == true )
    {
      // A restore confirms the store purchase but leaves is_payment_ false, so callers can tell it
      // apart from a new grant.
      PurchaseComplate();

      is_payment_ = false;
      is_restored_ = true;
      is_end_ = true;
    }
    else if( api_.is_error == true )
    {
      // A plain error starts payment() again, which resets the flags and runs a new
      // paymentCoroutine. This run stops without setting is_end_, so callers keep waiting for the
      // new one.
      payment();
      yield break;
    }
    else if( api_.is_error == false )
    {
      //adjust送信
      AlmevanPlugin.Instance.sendPurchaseInfo( user_param.friend_id, select_item_.pay_count.ToString(), data_system.game_param.currency_code );

      // Success reports the purchase with select_item_.pay_count and the game's currency code
      // before confirming it.
      PurchaseComplate();

      is_payment_ = true;
    }

    // Reached by the replay and success branches; the restore branch has already set it.
    is_end_ = true;
    yield break;
  }

  private void PurchaseComplate()
  {
    // Guards against a second confirm. The product is cleared after confirmation, so a repeated
    // call only logs.
    if( purchased_product_ == null )
    {
      Debug.Log( "PurchaseComplate Error!!" );
      return;
    }

    Debug.Log( "PurchaseComplate : " + purchased_product_.receipt );
    // Tells the store the purchase is settled, so it stops being pending.
    controller_.ConfirmPendingPurchase( purchased_product_ );

    purchased_product_ = null;
    return;
  }

  private void ProductLog( Product in_purchased_product )
  {
    string  log_str = string.Empty;

    var receipt = JsonMapper.ToObject(in_purchased_product.receipt);

    var store = (string)receipt["Store"];
    var transactionID = (string)receipt["TransactionID"];

    var payload = JsonMapper.ToObject((string)receipt["Payload"]);
    var json = JsonMapper.ToObject((string)payload["json"]);

    var signature             = (string)payload["signature"];
    var packageName           = (string)json["packageName"];
    var productID             = (string)json["productId"];
    var purchaseTime          = (long)json["purchaseTime"];
    var purchaseState         = (int)json["purchaseState"];
    var purchaseToken         = (string)json["purchaseToken"];

    log_str += "----ProductLog\n";
    log_str += "Store:" + store + "\n";
    log_str += "TransactionID:" + transactionID + "\n";
    log_str += "packageName:" + packageName + "\n";
    log_str += "productId:" + productID + "\n";
    log_str += "signature:" + signature + "\n";
    log_str += "purchaseToken:" + purchaseToken + "\n";
    log_str += "purchaseTime:" + purchaseTime + "\n";
    log_str += "purchaseState:" + purchaseState + "\n";
    Debug.Log( log_str );
  }

  private void ShopItemDataLog( WebClient.Struct.ShopItemData in_item )
  {
    string  log_str = string.Empty;

    log_str += "----ShopItemDataLog\n";
    log_str += "sale_item_id:" + in_item.sale_item_id.ToString() + "\n";
    log_str += "manage_shop_id:" + in_item.manage_shop_id.ToString() + "\n";
    log_str += "discount:" + in_item.discount.ToString() + "\n";
    log_str += "start_time:" + in_item.start_time.ToString() + "\n";
    log_str += "end_time:" + in_item.end_time.ToString() + "\n";
    log_str += "limit_time:" + in_item.limit_time.ToString() + "\n";
    log_str += "discount_comment:" + in_item.discount_comment.ToString() + "\n";
    log_str += "event_flg:" + in_item.event_flg.ToString() + "\n";
    log_str += "pay_item_id:" + in_item.pay_item_id.ToString() + "\n";
    log_str += "pay_count:" + in_item.pay_count.ToString() + "\n";
    log_str += "sort_value:" + in_item.sort_value.ToString() + "\n";
    log_str += "limit_max_pay_count:" + in_item.limit_max_pay_count.ToString() + "\n";
    log_str += "buy_limit_flg:" + in_item.buy_limit_flg.ToString() + "\n";
    log_str += "product_id:" + in_item.product_id.ToString() + "\n";
    log_str += "product_name:" + in_item.product_name.ToString() + "\n";
    log_str += "loginbonus_count:" + in_item.loginbonus_count.ToString() + "\n";
    log_str += "loginbonus_limit:" + in_item.loginbonus_limit.ToString() + "\n";
    Debug.Log( log_str );
  }

  /// <summary>
  /// Each access goes through GameSystem.instance, so the current user data is read every time.
  /// </summary>
  private UserParam user_param
  {
    get
    {
      return data_system.user_param;
    }
  }

  private DataSystem data_system
  {
    get
    {
      return GameSystem.instance.data_system;
    }
  }

  // 【課金アイテムの適切な回復・整合性確認】
  private IEnumerator UpdateRestore()
  {
    // Fetches user data from the server and then refreshes the stamina, battle point and gem
    // status bars, so restored or granted items show on screen.
    GameSystem    game_system_;

    game_system_  = GameSystem.instance;
    getUserDataAPI    API_;

    //--------------------------------------------------
    // ユーザーデータ取得
    //--------------------------------------------------
    API_ = new getUserDataAPI();
    // Polled once per frame until the request ends; the bars are then filled from
    // data_system.user_param.
    API_.Request();
    while( true )
    {
      if( API_.is_end == true )
      {
        break;
      }
      yield return null;
    }
    //--------------------------------------------------

    if( GameSystem.instance.scene_ctrl.current_scene.name_ != "Quest" && GameSystem.instance.scene_ctrl.current_scene.name_ != "Home" )
    {
      // Outside Quest and Home, the bars are found by their plain names, and any bar that is not
      // found is skipped.
      GameObject obj      = null;
      MenuStatusBar statusbar = null;

      UserParam param         = game_system_.data_system.user_param;

      obj = GameObject.Find( "Stamina" );
      if( obj != null )
      {
        statusbar = obj.GetComponent<MenuStatusBar>();
        statusbar.SetParam( param );
      }
      obj = GameObject.Find( "BattlePoint" );
      if( obj != null )
      {
        statusbar = obj.GetComponent<MenuStatusBar>();
        statusbar.SetParam( param );
      }
      obj = GameObject.Find( "Jem" );
      if( obj != null )
      {
        statusbar = obj.GetComponent<MenuStatusBar>();
        statusbar.SetParam( param );
      }

      yield break;
    }

    // Home uses instantiated copies, which are looked up by their clone names. In Quest, no bar is
    // refreshed.
    if( GameSystem.instance.scene_ctrl.current_scene.name_ == "Home" )
    {
      GameObject obj      = null;
      MenuStatusBar statusbar = null;

      UserParam param         = game_system_.data_system.user_param;

      obj = GameObject.Find( "Stamina(Clone)001" );
      if( obj != null )
      {
        statusbar = obj.GetComponent<MenuStatusBar>();
        statusbar.SetParam( param );
      }
      obj = GameObject.Find( "BattlePoint(Clone)001" );
      if( obj != null )
      {
        statusbar = obj.GetComponent<MenuStatusBar>();
        statusbar.SetParam( param );
      }
      obj = GameObject.Find( "Jem(Clone)001" );
      if( obj != null )
      {
        statusbar = obj.GetComponent<MenuStatusBar>();
        statusbar.SetParam( param );
      }
    }
  }

  /// <summary>
  /// Matches the receipt's top-level fields by name for JsonMapper; only ProcessPurchase uses it.
  /// </summary>
  public class Receipt
  {
    public string Store;
    public string TransactionID;
    public string Payload;
  }
}
