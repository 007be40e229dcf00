using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WebClient.Struct;

//---------------------------------------------------------------------
// ShopState制御.
//---------------------------------------------------------------------
public class ShopStateCtrl : StateContextBase<ShopStateCtrl, ShopStateCtrl.ShopStartState>
{
	#region Definition of structure
	//-----------------------------------------------------------------
	// ショップ開始.
	//-----------------------------------------------------------------
	public class ShopStartState : StateBase<ShopStateCtrl>
	{
		public override void OnEnter(ShopStateCtrl state_ctrl)
		{
			if ((!state_ctrl.end_get_data_) && (state_ctrl.sale_kind_ != SaleKind.None))
			{
				state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
			}
			else if (state_ctrl.shop_kind == ShopKind.Home)
			{
				GameSystem.instance.button_system.state = ButtonState.Normal;
			}
		}
		public override void OnUpdate(ShopStateCtrl state_ctrl){}

		IEnumerator stateCoroutine(ShopStateCtrl state_ctrl)
		{
			state_ctrl.SetState<ShopLoadState>();
			yield return null;
		}
	}
	//----------------------------------------------------
	// ロード
	//----------------------------------------------------
	public class ShopLoadState : StateBase<ShopStateCtrl>
	{
		public override void OnEnter(ShopStateCtrl state_ctrl)
		{
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}
		public override void OnUpdate(ShopStateCtrl state_ctrl){}

		IEnumerator stateCoroutine(ShopStateCtrl state_ctrl)
		{
			state_ctrl.SetState<ShopGetProductListAPIState>();
			yield return null;
		}
	}
	//-----------------------------------------------------------------
	// ProductList取得.
	//-----------------------------------------------------------------
	public class ShopGetProductListAPIState : StateBase<ShopStateCtrl>
	{
		GameSystem game_system_;
		PurchaseSystem purchase_system_;
		ShopStateCtrl state_ctrl_;
		getProductListAPI API_;
		List<ShopItemData> shop_item_data_ = new List<ShopItemData>();

		public override void OnEnter(ShopStateCtrl state_ctrl)
		{
			game_system_ = GameSystem.instance;
			purchase_system_ = game_system_.purchase_system;
			state_ctrl_ = state_ctrl;

			state_ctrl_.StartCoroutine(stateCoroutine());
		}
		public override void OnUpdate(ShopStateCtrl state_ctrl){}

		IEnumerator stateCoroutine()
		{
			API_ = new getProductListAPI();
			UserParam user = GameSystem.instance.data_system.user_param;

			// アリーナ未開放の場合
			if((state_ctrl_.sale_kind_ == SaleKind.Arena) && (user.content_open_status[0] == 0))
			{
				state_ctrl_.SetState<ShopEndState>();
				yield break;
			}

			// スピード周回未開放の場合
			if((state_ctrl_.sale_kind_ == SaleKind.Speedrun) && (user.content_open_status[1] == 0))
			{
				state_ctrl_.SetState<ShopEndState>();
				yield break;
			}

			switch(state_ctrl_.sale_kind_)
			{
				case SaleKind.Shop:
					API_.manage_shop_id = 170100001;
					break;
				case SaleKind.Gem:
					API_.manage_shop_id = 170200002;
					break;
				case SaleKind.Arena:
					API_.manage_shop_id = 170300001;
					break;
				case SaleKind.Speedrun:
					API_.manage_shop_id = 170400001;
					break;
				case SaleKind.Package:
					API_.manage_shop_id = 170500002;
					break;
				default:
					API_.manage_shop_id = 170100001;
					break;
			}

			game_system_.loading.play();
			API_.Request();

			while(true)
			{
				if(API_.is_end) break;
				yield return null;
			}

			EndAPI();
			yield return null;
		}
		void EndAPI()
		{
			state_ctrl_.item_data_ = API_.item_data;

			shop_item_data_ = new List<ShopItemData>();
			foreach(ShopItemData data in API_.item_data)
				shop_item_data_.Add(data);

			state_ctrl_.recieved_time_ = API_.recieved_time;

			game_system_.loading.end();

			switch(state_ctrl_.sale_kind_)
			{
				case SaleKind.Shop:
					state_ctrl_.SetState<ShopEndState>();
					break;
				case SaleKind.Gem:
					if(state_ctrl_.item_data_.Count > 0)
					{
						state_ctrl_.StartCoroutine(purchaseCoroutine());
					}
					else
					{
						state_ctrl_.SetState<ShopEndState>();
					}
					break;
				case SaleKind.Arena:
					state_ctrl_.SetState<ShopEndState>();
					break;
				case SaleKind.Speedrun:
					state_ctrl_.SetState<ShopEndState>();
					break;
				case SaleKind.Package:
					if(state_ctrl_.item_data_.Count > 0)
					{
						state_ctrl_.StartCoroutine(purchaseCoroutine());
					}
					else
					{
						state_ctrl_.SetState<ShopEndState>();
					}
					break;
				default:
					state_ctrl_.SetState<ShopEndState>();
					break;
			}
		}

		IEnumerator purchaseCoroutine()
		{
			List<PurchaseSystem.ProductData> data_list = new List<PurchaseSystem.ProductData>();

			game_system_.loading.play();

			if(!purchase_system_.is_init_end)
			{
				switch(state_ctrl_.sale_kind_)
				{
					case SaleKind.Gem:
						API_.manage_shop_id = 170500002;
						break;
					case SaleKind.Package:
						API_.manage_shop_id = 170200002;
						break;
				}
				
				API_.Request();
				
				while(true)
				{
					if(API_.is_end) break;
					yield return null;
				}

				foreach(ShopItemData item_data in API_.item_data)
				{
					if(item_data.product_id != string.Empty)
					{
						state_ctrl_.item_data_.Add(item_data);
					}
				}
			}

			foreach(ShopItemData item_data in state_ctrl_.item_data_)
			{
				if(item_data.product_id != string.Empty)
				{
					PurchaseSystem.ProductData data = new PurchaseSystem.ProductData();
					data.name_  = item_data.product_name;
					data.id_ = item_data.product_id;
#if UNITY_ANDROID
					data.store_ = "GooglePlay";
#endif
#if UNITY_IOS
					data.store_ = "AppleAppStore";
#endif
					
					data_list.Add(data);
				}
			}

			purchase_system_.Init(data_list);

			while (true)
			{
				if (purchase_system_.is_init_end) break;
				yield return null;
			}

			yield return null;

			if (shop_item_data_.Count > 0)
			{
				state_ctrl_.item_data_ = new List<ShopItemData>();
				state_ctrl_.item_data_ = shop_item_data_;

				shop_item_data_ = new List<ShopItemData>();
			}

			if (purchase_system_.is_init)
			{
				state_ctrl_.failed_init_ = false;
				state_ctrl_.StartCoroutine(restoreCoroutine());
			}
			else
			{
				state_ctrl_.SetState<ShopInitFailedState>();
			}
		}

		IEnumerator restoreCoroutine()
		{
			purchase_system_.RestoreTransactions();

			while (true)
			{
				if (purchase_system_.is_end)
				{
					break;
				}
				else if (purchase_system_.is_restored)
				{
					break;
				}
				yield return null;
			}
			if(purchase_system_.is_restored)
			{
				if(purchase_system_.is_purchase)
				{
					state_ctrl_.StartCoroutine(paymentCoroutine());
				}
				else
				{
					state_ctrl_.SetState<ShopRestoreFailedState>();
				}
			}
			else
			{
				state_ctrl_.SetState<ShopEndState>();
			}
			yield return null;
		}

		IEnumerator paymentCoroutine()
		{
			purchase_system_.payment();

			while(true)
			{
				if(purchase_system_.is_end) break;
				yield return null;
			}

			state_ctrl_.SetState<ShopRestoreSuccessState>();
			yield return null;
		}
	}
	//----------------------------------------------------
	// ショップ終了.
	//----------------------------------------------------
	public class ShopEndState : StateBase<ShopStateCtrl>
	{
		public override void OnEnter(ShopStateCtrl state_ctrl)
		{
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}
		public override void OnUpdate(ShopStateCtrl state_ctrl){}

		IEnumerator stateCoroutine(ShopStateCtrl state_ctrl)
		{
			
			GameObject gem_obj = GameObject.Find ("Jem");
			if (gem_obj != null) {
				MenuStatusBar status_bar = gem_obj.GetComponent<MenuStatusBar> ();
				if (status_bar != null) {
					status_bar.SetButtonVisible (false);
				} else {
					Debug.LogWarning ("MenuStatusBar not found");
				}
			} else {
				Debug.LogWarning ("Jem not found");
			}

			yield return null;

			GameSystem.instance.loading.end();
			state_ctrl.end_get_data_ = true;

			state_ctrl.EndGetData();
			if (state_ctrl.failed_init_) {
				GameSystem.instance.button_system.state = ButtonState.All;
			}
			yield return null;
		}
	}
	//-----------------------------------------------------
	// 購入処理.
	//-----------------------------------------------------
	public class ShopBuyStartState : StateBase<ShopStateCtrl>
	{
		private bool cancel;
		ShopStateCtrl state_ctrl_;
		PopupSystem popup_system_ = GameSystem.instance.popup_system;
		PopupParam popup_param_ = new PopupParam();

		public override void OnEnter(ShopStateCtrl state_ctrl)
		{
			state_ctrl_ = state_ctrl;

			UserParam userParam = GameSystem.instance.data_system.user_param;
			state_ctrl_.buy_success_ = -1;

			switch(state_ctrl_.select_item_.pay_item_id)
			{
				case 70100003: 
					// スタミナ回復上限処理
					if(state_ctrl_.select_item_.item_id[0] == 71601001 && userParam.max_stamina <= userParam.stamina)
					{
						OverStamina();
						cancel = true;
					}

					// AP回復上限処理
					else if (state_ctrl_.select_item_.item_id[0] == 71602001 && userParam.max_arena_point <= userParam.arena_point)
					{
						OverArenaPoint();
						cancel = true;
					}

					else if(userParam.get_item_data(70100003).item_count < state_ctrl_.select_item_.pay_count)
					{
						cancel = true;
						state_ctrl_.BuyFailure(SaleKind.Gem);
					}
					break;
				case 70800001:
					if(userParam.get_item_data(state_ctrl_.select_item_.pay_item_id).item_count < state_ctrl_.select_item_.pay_count)
					{
						cancel = true;
						state_ctrl_.BuyFailure(SaleKind.Arena);
					}
					break;
				case 71000002:
					if(userParam.get_item_data(state_ctrl_.select_item_.pay_item_id).item_count < state_ctrl_.select_item_.pay_count)
					{
						cancel = true;
						state_ctrl_.BuyFailure(SaleKind.Speedrun);
					}
					break;
				default:
					cancel = false;
					break;
			}

			if(!cancel)
			{
				state_ctrl_.StartCoroutine(stateCoroutine());
			}
		}

		IEnumerator stateCoroutine()
		{
			state_ctrl_.fade_object_.SetActive(true);

			if(state_ctrl_.select_item_.pay_item_id == 0)
			{
				state_ctrl_.SetState<ShopAccountingLoadState>();
			}
			else
			{
				state_ctrl_.SetState<ShopBuyLoadState>();
			}
			yield return null;
		}

		void OverStamina()
		{
			popup_param_ = new PopupParam();
			popup_param_.popup_mode_ = PopupMode.Normal;
			popup_param_.header_fixed_text_ = "購入不可";
			popup_param_.popup_fixed_text_ = "スタミナは最大です";
			popup_param_.ok_call_back_ = EndAccounting;
			popup_system_.param_ = popup_param_;
			popup_system_.OpenWindow();
		}

		void OverArenaPoint()
		{
			popup_param_ = new PopupParam();
			popup_param_.popup_mode_ = PopupMode.Normal;
			popup_param_.header_fixed_text_ = "購入不可";
			popup_param_.popup_fixed_text_ = "バトルポイントは最大です";
			popup_param_.ok_call_back_ = EndAccounting;
			popup_system_.param_ = popup_param_;
			popup_system_.OpenWindow();
		}

		void EndAccounting()
		{
			popup_system_.Close(ChangeState);
		}

		void ChangeState()
		{
			GameSystem.instance.button_system.state = ButtonState.All;
		}
	}
	//----------------------------------------------------
	// ロード
	//----------------------------------------------------
	public class ShopBuyLoadState : StateBase<ShopStateCtrl>
	{
		public override void OnEnter(ShopStateCtrl state_ctrl)
		{
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}
		public override void OnUpdate(ShopStateCtrl state_ctrl){}

		IEnumerator stateCoroutine(ShopStateCtrl state_ctrl)
		{
			state_ctrl.SetState<ShopRecoverItemAPIState>();
			yield return null;
		}
	}
	//----------------------------------------------------
	// Product 交換API.
	//----------------------------------------------------
	public class ShopRecoverItemAPIState : StateBase<ShopStateCtrl>
	{
		GameSystem game_system_;
		ShopStateCtrl state_ctrl_;
		recoverItemAPI API_ = new recoverItemAPI();

		public override void OnEnter(ShopStateCtrl state_ctrl)
		{
			game_system_ = GameSystem.instance;
			state_ctrl_ = state_ctrl;

			state_ctrl_.StartCoroutine(stateCoroutine());
		}
		public override void OnUpdate(ShopStateCtrl state_ctrl){}

		IEnumerator stateCoroutine()
		{
			API_.sale_item_id = state_ctrl_.select_item_.sale_item_id;

			game_system_.loading.play();
			GameSystem.instance.button_system.state = ButtonState.Off;
			
			API_.Request();
			
			while(true)
			{
				if(API_.is_end) break;
				yield return null;
			}
			
			game_system_.loading.end();
			if(API_.is_error)
			{
				if(API_.error_info.code == "40008" || API_.error_info.code == "40009")
				{
					state_ctrl_.over_extension_text_ = API_.error_info.message;
				}
				state_ctrl_.SetState<ShopBuyFailedState>();
			}
			else
			{
				state_ctrl_.SetState<ShopGetUserDataAPI>();
			}
		}
	}
	//----------------------------------------------------
	// ユーザデータ取得API.
	//----------------------------------------------------
	public class ShopGetUserDataAPI : StateBase<ShopStateCtrl>
	{
		GameSystem game_system_;
		ShopStateCtrl state_ctrl_;
		getUserDataAPI API_ = new getUserDataAPI();
		
		public override void OnEnter(ShopStateCtrl state_ctrl)
		{
			game_system_ = GameSystem.instance;
			state_ctrl_ = state_ctrl;
			state_ctrl_.StartCoroutine(stateCoroutine());
		}
		public override void OnUpdate(ShopStateCtrl state_ctrl){}
		
		IEnumerator stateCoroutine()
		{
			game_system_.loading.play();
			
			API_.Request();
			
			while(true)
			{
				if(API_.is_end) break;
				yield return null;
			}
			
			game_system_.loading.end();
			UserParam param = game_system_.data_system.user_param;
			GameObject.Find("Stamina").GetComponent<MenuStatusBar>().SetParam(param);
			GameObject.Find("BattlePoint").GetComponent<MenuStatusBar>().SetParam(param);
			GameObject.Find("Jem").GetComponent<MenuStatusBar>().SetParam(param);
			state_ctrl_.SetState<ShopBuyEndState>();
			yield return null;
		}
	}
	//-----------------------------------------------------
	// 課金決済処理.
	//-----------------------------------------------------
	public class ShopAccountingLoadState : StateBase<ShopStateCtrl>
	{
		GameSystem game_system_;
		PurchaseSystem purchase_system_;
		public override void OnEnter(ShopStateCtrl state_ctrl)
		{
			game_system_ = GameSystem.instance;
			purchase_system_= game_system_.purchase_system;
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}
		public override void OnUpdate(ShopStateCtrl state_ctrl){}

		IEnumerator stateCoroutine(ShopStateCtrl state_ctrl)
		{
			state_ctrl.is_restored_ = false;
			state_ctrl.buy_success_ = 0;

			yield return null;

			if (purchase_system_.PurchaseItem(state_ctrl.select_item_))
			{
				while(true)
				{
					if (purchase_system_.is_end) break;
					yield return null;
				}

				if (purchase_system_.is_purchase)
				{
					state_ctrl.StartCoroutine(paymentCoroutine(state_ctrl));
				}
				else
				{
					state_ctrl.buy_success_ = -1;
					state_ctrl.SetState<ShopAccountingFailedState>();
				}
			}
			else
			{
				state_ctrl.buy_success_ = -1;
				state_ctrl.SetState<ShopAccountingFailedState>();
			}
		}
		
		IEnumerator paymentCoroutine(ShopStateCtrl state_ctrl)
		{
			purchase_system_.payment();
			
			while(true)
			{
				if(purchase_system_.is_end) break;
				yield return null;
			}
			
			yield return null;
			
			if(!purchase_system_.is_payment && purchase_system_.is_restored)
			{
				state_ctrl.is_restored_ = true;
				state_ctrl.SetState<ShopGetUserDataAPI>();
			}
			else if(purchase_system_.is_failed)
			{
				state_ctrl.SetState<ShopAccountingFailedState>();
			}
			else
			{
				state_ctrl.SetState<ShopGetUserDataAPI>();
			}
		}
		
	}
	//-----------------------------------------------------
	// 購入結果.
	//-----------------------------------------------------
	public class ShopAccountingFailedState : StateBase<ShopStateCtrl>
	{
		ShopStateCtrl state_ctrl_;
		PopupSystem popup_system_ = GameSystem.instance.popup_system;
		PopupParam popup_param_ = new PopupParam();
		
		public override void OnEnter(ShopStateCtrl state_ctrl)
		{
			state_ctrl_ = state_ctrl;
			
			popup_param_ = new PopupParam();
			popup_param_.popup_mode_ = PopupMode.Normal;
			popup_param_.header_text_key_ = "pay_cancel";
			popup_param_.popup_text_key_ = "pay_cancel_text";
			popup_param_.ok_call_back_ = EndAccounting;

			popup_system_.param_ = popup_param_;
			popup_system_.OpenWindow();		
		}
		public override void OnUpdate(ShopStateCtrl state_ctrl_){}
		
		void EndAccounting()
		{
			popup_system_.Close(ChangeState);
		}
		
		void ChangeState()
		{
			state_ctrl_.fade_object_.SetActive(false);
			state_ctrl_.buy_success_ = -1;

			if(state_ctrl_.sale_kind == SaleKind.Package)
			{
				GameSystem.instance.button_system.state = ButtonState.Popup;
			}
			else
			{
				GameSystem.instance.button_system.state = ButtonState.All;
			}
		}
	}
	//-----------------------------------------------------
	// 購入失敗処理.
	//-----------------------------------------------------
	public class ShopBuyFailedState : StateBase<ShopStateCtrl>
	{
		ShopStateCtrl state_ctrl_;
		PopupSystem popup_system_ = GameSystem.instance.popup_system;
		PopupParam popup_param_ = new PopupParam();

		public override void OnEnter(ShopStateCtrl state_ctrl)
		{
			state_ctrl_ = state_ctrl;
			
			if(state_ctrl_.over_extension_text_!=string.Empty)
			{
				popup_param_ = new PopupParam();
				popup_param_.popup_mode_ = PopupMode.Normal;
				popup_param_.header_text_key_ = "pay_failed";
				popup_param_.popup_fixed_text_ = state_ctrl_.over_extension_text_;
				popup_param_.popup_text_key_ = "pay_failed_text";
				state_ctrl_.over_extension_text_ = string.Empty;
				popup_param_.ok_call_back_ = EndAccounting;
				
				popup_system_.param_ = popup_param_;
				popup_system_.OpenWindow();
			}
			else
			{	
				popup_param_ = new PopupParam();
				popup_param_.popup_mode_ = PopupMode.Normal;
				popup_param_.header_text_key_ = "pay_failed";
				popup_param_.popup_text_key_ = "pay_failed_text";
				popup_param_.ok_call_back_ = EndAccounting;
				
				popup_system_.param_ = popup_param_;
				popup_system_.OpenWindow();		
			}
		}
		public override void OnUpdate(ShopStateCtrl state_ctrl_){}
		
		void EndAccounting()
		{
			popup_system_.Close(ChangeState);
		}
		
		void ChangeState()
		{
			state_ctrl_.buy_success_ = -1;
			GameSystem.instance.button_system.state = ButtonState.All;
			state_ctrl_.SetState<ShopAccountingEndState>();
		}
	}
	//-----------------------------------------------------
	// 課金決済終了.
	//-----------------------------------------------------
	public class ShopAccountingEndState : StateBase<ShopStateCtrl>
	{
		public override void OnEnter(ShopStateCtrl state_ctrl)
		{
			state_ctrl.StartCoroutine(stateCoroutine(state_ctrl));
		}
		public override void OnUpdate(ShopStateCtrl state_ctrl){}

		IEnumerator stateCoroutine(ShopStateCtrl state_ctrl)
		{
			state_ctrl.fade_object_.SetActive(false);

			if(state_ctrl.buy_success_ == 0)
			{
				state_ctrl.BuySuccess();
			}
			else if(state_ctrl.buy_success_ == -1)
			{
				GameSystem.instance.button_system.state = ButtonState.All;
			}
			else
			{
				state_ctrl.BuyFailure(state_ctrl.sale_kind_);
			}
			yield return null;
		}
	}
	//-----------------------------------------------------
	// 購入終了処理.
	//-----------------------------------------------------
	public class ShopBuyEndState : StateBase<ShopStateCtrl>
	{
		public override void OnEnter(ShopStateCtrl state_ctrl_)
		{
			state_ctrl_.StartCoroutine(stateCoroutine(state_ctrl_));
		}
		public override void OnUpdate(ShopStateCtrl state_ctrl_){}
		
		IEnumerator stateCoroutine(ShopStateCtrl state_ctrl)
		{
			state_ctrl.fade_object_.SetActive(false);

			if(state_ctrl.is_restored_)
			{
				state_ctrl.buy_success_ = 1;
			}
			else
			{
				state_ctrl.buy_success_ = 0;
			}
			state_ctrl.BuySuccess();
			yield return null;
		}
	}
	//-----------------------------------------------------
	// 初期化失敗処理.
	//-----------------------------------------------------
	public class ShopInitFailedState : StateBase<ShopStateCtrl>
	{
		ShopStateCtrl state_ctrl_;
		PopupSystem popup_system_ = GameSystem.instance.popup_system;
		PopupParam popup_param_ = new PopupParam();
		
		public override void OnEnter(ShopStateCtrl state_ctrl)
		{
			state_ctrl_ = state_ctrl;
			GameSystem.instance.button_system.state = ButtonState.All;
			
			popup_param_ = new PopupParam();
			popup_param_.popup_mode_ = PopupMode.Normal;
			popup_param_.header_text_key_ = "restore_failed";
			popup_param_.popup_text_key_ = "restore_failed_text";
			popup_param_.ok_call_back_ = ReStartRestore;
			
			popup_system_.param_ = popup_param_;
			popup_system_.OpenWindow();		
		}
		public override void OnUpdate(ShopStateCtrl state_ctrl_){}
		
		void ReStartRestore()
		{
			popup_system_.Close(ChangeState);
		}
		
		void ChangeState()
		{
			GameSystem.instance.loading.end();
			GameSystem.instance.button_system.state = ButtonState.All;
			if((state_ctrl_.sale_kind_ != SaleKind.Gem) && (state_ctrl_.sale_kind_ != SaleKind.Package))
			{
				state_ctrl_.SetState<ShopGetProductListAPIState>();
			}
			else if(!state_ctrl_.failed_init_)
			{
				state_ctrl_.failed_init_ = true;
				state_ctrl_.SetState<ShopEndState>();
			}
			else if(state_ctrl_.failed_init_)
			{
				GameSystem.instance.button_system.state = ButtonState.All;
			}
		}
	}
	//-----------------------------------------------------
	// リストア失敗処理.
	//-----------------------------------------------------
	public class ShopRestoreFailedState : StateBase<ShopStateCtrl>
	{
		ShopStateCtrl state_ctrl_;
		PopupSystem popup_system_ = GameSystem.instance.popup_system;
		PopupParam popup_param_ = new PopupParam();

		public override void OnEnter(ShopStateCtrl state_ctrl)
		{
			state_ctrl_ = state_ctrl;

			popup_param_ = new PopupParam();
			popup_param_.popup_mode_ = PopupMode.Normal;
			popup_param_.header_text_key_ = "restore_failed";
			popup_param_.popup_text_key_ = "restore_failed_text";
			popup_param_.ok_call_back_ = ReStartRestore;
			
			popup_system_.param_ = popup_param_;
			popup_system_.OpenWindow();		
		}
		public override void OnUpdate(ShopStateCtrl state_ctrl_){}

		void ReStartRestore()
		{
			popup_system_.Close(ChangeState);
		}
		
		void ChangeState()
		{
			GameSystem.instance.loading.end();
			GameSystem.instance.button_system.state = ButtonState.Window;
			state_ctrl_.SetState<ShopGetProductListAPIState>();
		}
	}
	//-----------------------------------------------------
	// リストア成功処理.
	//-----------------------------------------------------
	public class ShopRestoreSuccessState : StateBase<ShopStateCtrl>
	{
		ShopStateCtrl state_ctrl_;
		PopupSystem popup_system_ = GameSystem.instance.popup_system;
		PopupParam popup_param_ = new PopupParam();
		
		public override void OnEnter(ShopStateCtrl state_ctrl)
		{
			state_ctrl_ = state_ctrl;
			
			popup_param_ = new PopupParam();
			popup_param_.popup_mode_ = PopupMode.Normal;
			popup_param_.header_text_key_ = "restore_success";
			popup_param_.popup_text_key_ = "restore_success_text";
			popup_param_.ok_call_back_ = EndRestore;
			
			popup_system_.param_ = popup_param_;
			popup_system_.OpenWindow();		
		}
		public override void OnUpdate(ShopStateCtrl state_ctrl){}
		
		void EndRestore()
		{
			popup_system_.Close(ChangeState);
		}
		
		void ChangeState()
		{
			GameSystem.instance.button_system.state = ButtonState.Window;
			state_ctrl_.SetState<ShopEndState>();
		}
	}
	#endregion

	#region protected member variables
	protected string over_extension_text_ = string.Empty;		// 購入上限拡張分申請.
	protected int buy_success_ = -1;
	protected ShopItemData select_item_ = new ShopItemData();	// 選択アイテム.
	protected List<ShopItemData> item_data_ = new List<ShopItemData>();
	
	// 基本情報.
	[SerializeField] Transform shop_fade_;	// ショップ共通フェードオブジェクト.
	protected bool end_get_data_ = false;
	protected bool failed_init_ = false;
	protected bool is_restored_ = false;
	protected ShopKind shop_kind_;
	protected SaleKind sale_kind_;
	protected float recieved_time_ = 0.0f;
	protected GameObject fade_object_;
	#endregion

	#region accessor
	public bool end_get_data{ get { return end_get_data_; } }
	public ShopKind shop_kind { get { return shop_kind_; } }
	public SaleKind sale_kind { get { return sale_kind_; } }
	#endregion

	#region Mono method
	protected override void Awake()
	{
		base.Awake();

		if (shop_fade_ != null && fade_object_ == null)
		{
			PoolSystem pool_sys = GameSystem.instance.pool_system;
			
			Transform pool_objs_trans = null;
			
			pool_objs_trans = pool_sys.Spawn("Shop", shop_fade_, Vector3.zero, Quaternion.identity, transform);
			pool_objs_trans.localPosition = Vector3.zero;
			pool_objs_trans.localScale = Vector3.one;
			pool_objs_trans.GetComponent<UIPanel>().depth = 500;
			
			fade_object_ = pool_objs_trans.gameObject;
			fade_object_.SetActive(false);
		}
	}
	#endregion

	#region protected method
	protected virtual void EndGetData() { }
	protected virtual void BuySuccess() { }
	protected virtual void BuyFailure(SaleKind kind_) { }
	#endregion
}
