/*
 * Scene controller for the gacha menu. Start fades in the music, loads menu sound effects, creates
 * the Gacha pool tag, finishes any pending fade and loading tips, and spawns a hidden result
 * background and a debug object before calling the base Start. Price checks always read the
 * selected button as gacha_system.select_data.button_param_[select_button_id], so the selection
 * must be set before they run. The class also toggles the loading display and the screen, and maps
 * weapon kinds to model mount points. EndCallBack empties the Gacha and Menu pools.
 */
using UnityEngine;
using WebClient.API;
using GameDataList;

public class MenuGachaMain : MenuMainBase
{
	/// <summary>
	/// Result of IsPlayGacha; MenuGachaLotteryCheck turns each value into a next state name.
	/// </summary>
	public enum IsPlayGachaResult
	{
		Ok_ = 0,
		GemShortage_ = 1,
		FriendShortage_ = 2,
		CostumeFull_ = 3,
		WeaponFull_ = 4,
	};

	[Header("Gacha")]
	public MenuFade menu_fade;
	public MenuFade menu_fade_fill;
	public GameObject back_obj;
	[SerializeField] private Transform			back_tf_;
	[SerializeField] private Transform			model_costume_tf_;
	[SerializeField] private Transform			model_weapon_tf_;
	[SerializeField] private Transform			gacha_result_prefab_;
	private Transform							gacha_result_bg_tr_ = null;
	[SerializeField] public Transform			camera3d_tf_;
	[SerializeField] public Transform[]			capsule3d_tf_;
	[SerializeField] public Transform			model_camera_tf_;
	[SerializeField] private GameObject			screen_obj_;
	[SerializeField] private Transform			screen_texture_;

	public int select_gacha_schedule;
	public int select_gacha_number;
	/// <summary>
	/// Set by MenuGachaLotteryCheck when a full costume or weapon result is reported.
	/// </summary>
	public GachaMemoriaFull memoria_full = GachaMemoriaFull.Null_;	// 所持枠不足で’開始できない

	/// <summary>
	/// Assigned by MenuGachaLineupWindow when it starts.
	/// </summary>
	public Transform lineup_window = null;	// 表示位置記憶

	private GachaSystem gacha_system;

	private Transform debug_tf_;
	[SerializeField] private Transform debug_prefab_;

	[Header("Gacha_Memoria")]
	[SerializeField] private Transform			costume_parent_tf_;
	[SerializeField] private Transform			weapon_sword_parent_tf_;
	[SerializeField] private Transform			weapon_katana_parent_tf_;
	[SerializeField] private Transform			weapon_spear_parent_tf_;
	[SerializeField] private Transform			weapon_hammer_parent_tf_;
	[SerializeField] private Transform			weapon_knuckle_left_parent_tf_;
	[SerializeField] private Transform			weapon_knuckle_right_parent_tf_;
	[SerializeField] private Transform			weapon_twohandgun_left_parent_tf_;
	[SerializeField] private Transform			weapon_twohandgun_right_parent_tf_;

	public Transform screen_texture {
		get { return screen_texture_;}
		set { screen_texture_ = value; }
	}

	public Transform model_costume_tf {
		get { return model_costume_tf_; }
		set { model_costume_tf_ = value; }
	}

	public Transform model_weapon_tf {
		get { return model_weapon_tf_; }
		set { model_weapon_tf_ = value; }
	}

	protected override void Start()
	{
		// サウンド
		GameSystem.instance.sound_ctrl.FadeBGMIn("bgm","bgm/", "bgm_gacha_0001",true,15f);

		LoadSe();

		GameSystem.instance.pool_system.CreateTag("Gacha");


		Fade fade = GameSystem.instance.fade;
		// A zero-length fade-in runs only when no fade is already in progress.
		if( fade.is_fade == false ) fade.fade_in( 0 );

		LoadingTipsCtrl tips_ctrl = GameSystem.instance.loading_tips_ctrl;
		if( tips_ctrl.is_play ) tips_ctrl.stop();

		gacha_system = GameSystem.instance.data_system.gacha_system;
		// The result background is parented to back_tf_, given identity local scale and position,
		// and hidden until SetResultBgActive turns it on.
		gacha_result_bg_tr_ = GameSystem.instance.pool_system.Spawn("Menu", gacha_result_prefab_, Vector3.zero, Quaternion.identity, back_tf_);
		gacha_result_bg_tr_.localScale = Vector3.one; 
		gacha_result_bg_tr_.localPosition = Vector3.zero;
		SetResultBgActive(false);

		debug_tf_ = GameSystem.instance.pool_system.Spawn("Menu", debug_prefab_, Vector3.zero, Quaternion.identity, this.transform);
		debug_tf_.localPosition = Vector3.zero; 
		debug_tf_.localScale = Vector3.one;

		base.Start();
	}

	/// <summary>
	/// SE読込
	/// </summary>
	private void LoadSe()
	{
		GameSystem.instance.sound_ctrl.SoundDataLoadList("se/", "sound_menu");
	}
	
	/// <summary>
	/// SE解放
	/// </summary>
	private void ReleaseSe()
	{
		GameSystem.instance.sound_ctrl.SoundDataClear("sound_menu");
	}

	/// <summary>
	/// メイン終了コールバック
	/// </summary>
	protected override void EndCallBack()
	{
		// The base callback runs first, then both pool tags are emptied.
		base.EndCallBack();
		GameSystem.instance.pool_system.DespawnAll("Gacha");
		GameSystem.instance.pool_system.DespawnAll("Menu");
	}

	/// <summary>
	/// 削除
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();

		Debug.Log("MenuGachaMain OnDestroy");
		ReleaseSe();
	}

	/// <summary>
	/// Turns buttons off until StopLoadingAnim sets them back to All, so the two calls must be
	/// paired.
	/// </summary>
	public void PlayLoadingAnim()
	{
		menu_fade.fade_out(0);
		GameSystem.instance.loading.play();
		GameSystem.instance.button_system.state = ButtonState.Off;
	}
	
	public void StopLoadingAnim()
	{
		menu_fade.fade_in(0);
		GameSystem.instance.loading.end();
		GameSystem.instance.button_system.state = ButtonState.All;
	}

	public void SetResultBgActive(bool active)
	{
		gacha_result_bg_tr_.gameObject.SetActive(active);
	}

	/// <summary>
	/// The list indexer throws if select_button_id is outside button_param_.
	/// </summary>
	public int GetPriceType(){
		int price_type = gacha_system.select_data.button_param_[gacha_system.select_button_id].price_type_;
		return price_type;
	}

	// ガチャ開始
	public IsPlayGachaResult IsPlayGacha() 
	{
		//	無料じゃない場合はリソース確認
		if (!IsLotteryPay())
		{
			// Reached only when IsLotteryPay fails, which happens only for price types 1 and 6, so
			// one of the two shortages is returned; any other case returns Ok_.
			int price_type = gacha_system.select_data.button_param_[gacha_system.select_button_id].price_type_;
			
			// ジェム不足
			if(price_type == 1){
				return IsPlayGachaResult.GemShortage_;
			} 
			// フレンド不足
			else if (price_type == 6){
				return IsPlayGachaResult.FriendShortage_;
			}
		}
		
		return IsPlayGachaResult.Ok_;
	}

	/// <summary>
	/// Returns false only when price type 1 costs more gems than the user holds, or price type 6
	/// costs more friend items than held or the user has none; every other price type counts as
	/// payable. Example: cost 300 with 250 gems gives false, while a cost equal to the count
	/// passes.
	/// </summary>
	public bool IsLotteryPay()
	{
		int price_type = gacha_system.select_data.button_param_[gacha_system.select_button_id].price_type_;
		int price_cost = gacha_system.select_data.button_param_[gacha_system.select_button_id].price_cost_;
		
		UserParam user_param = GameSystem.instance.data_system.user_param;
		
		// ガチャ無料チェック
		if( price_type == 1 )
		{
			if(price_cost > user_param.get_item_data(GachaSystem.ITEM_ID_GEM).item_count)
			{
				return false;
			}
		} 
		else if( price_type == 6 )
		{
			UserItemParam friend_item = user_param.item_list.Find(s_ => s_.id == GachaSystem.ITEM_ID_FRIEND);
			if(friend_item == null || price_cost > friend_item.item_count)
			{
				return false;
			}
		}

		return true;
	}

	public void InitGetLineup()
	{
	}
	
	public void AddGetLineup( WebClient.API.gatsha.lineupResponse res)
	{
	}

	public void SetScreenVisible(bool visible)
	{
		screen_obj_.SetActive(visible);
	}

	public Transform GetCostumeModelParent()
	{
		Transform parent_tf = null;

		parent_tf = costume_parent_tf_;

		return parent_tf;
	}

	/// <summary>
	/// left_right 0 picks the left mount for Knuckle and TwoHandGun, and any other value picks the
	/// right; LargeSword and any unlisted kind use the sword mount.
	/// </summary>
	public Transform GetWeaponModelParent(Weapon weapon_kind, int left_right = 0)
	{
		Transform parent_tf = null;
		
		switch(weapon_kind)
		{
		case Weapon.Katana:
			parent_tf = weapon_katana_parent_tf_;
			break;
		case Weapon.Spear:
			parent_tf = weapon_spear_parent_tf_;
			break;
		case Weapon.Hammer:
			parent_tf = weapon_hammer_parent_tf_;
			break;
		case Weapon.Knuckle:
			if (left_right == 0)
			{
				parent_tf = weapon_knuckle_left_parent_tf_;
			}
			else
			{
				parent_tf = weapon_knuckle_right_parent_tf_;
			}
			break;
		case Weapon.TwoHandGun:
			if (left_right == 0)
			{
				parent_tf = weapon_twohandgun_left_parent_tf_;
			}
			else
			{
				parent_tf = weapon_twohandgun_right_parent_tf_;
			}
			break;
		case Weapon.LargeSword:
		default:
			parent_tf = weapon_sword_parent_tf_;
			break;
		}

		return parent_tf;
	}
}
