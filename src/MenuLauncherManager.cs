/*
 * Spawns the home menu's launcher buttons and package icons from a pool, plays or reverses all
 * their animations together, and routes presses. SetLaucherData runs first: it despawns the
 * previous set, then spawns one launcher per launcher_info and one icon per package_info.
 * Launchers and packages share a running index into the serialized position and
 * animation-parameter lists. A launcher press becomes a prefab name passed to the stored callback.
 * A package press opens a package window that is spawned on first use, and it fetches shop data
 * through getPackageInfoAPI only for ids not yet cached in HomePackageData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MenuLauncherManager : MonoBehaviour
{
	private HomeMain main_ = null ;
	private MenuSystem menu_system_ = null;
	private PoolSystem pool_ = null;
    private System.Action<string> call_back_;
	//スポーンが終わったかどうか
	private bool is_spawn_ = false;
	//アニメーションが終わったかどうか
	private bool is_anim_end_ = false;

	//パッケージウィンドウの状態
	private bool package_first_open = false;
	/// <summary>
	/// Marks that the window has been spawned. package_first_open separately marks that it has been
	/// filled once, which chooses SetPackageData over SetWindowData.
	/// </summary>
	private bool first_open_package_ = false;
	//パッケージウィンドウ
	private HomePackage package_window_ = null;
	private List<HomeUIButton> launcher_event_list_ = new List<HomeUIButton>();
	private List<HomePackageIcon> package_event_list_ = new List<HomePackageIcon>();
	private HomePackageData package_data_ = new HomePackageData();

	//生成後にコライダーの機能を動かすかどうか
	private List<BoxCollider> collider_list_ = new List<BoxCollider>();

	//パッケージのウィンドウ情報
	[SerializeField]
	private Transform package_window_trans_ = null;

    //生成したオブジェクトの情報(最初に入れる事)
    [SerializeField]
    private List<Transform> spawn_obj_ = new List<Transform>();

    //生成したランチャー、パッケージ情報
    [SerializeField]
    private List<Transform> launcher_list_ = new List<Transform>();
    
    //ランチャーの名前リスト
    [SerializeField]
    private List<string> launcher_button_name_ = new List<string>();

    //ランチャー位置リスト
    [SerializeField]
    private List<Vector3> launcher_position_ = new List<Vector3>();

    //アンカー情報
    [SerializeField]
    private List<Anchor> launcher_anchor_ = new List<Anchor>();
    
    //アニメーション用パラメータリスト
    [Serializable]
    private class anim_param_
    {
        public float param_start_ = 0;
        public float param_end_ = 0;
        public int axis_ = 0;
    };
    
    /// <summary>
    /// One entry per spawned launcher or package, indexed the same way as launcher_position_; each
    /// entry's start, end and axis go to that item's animation SetParam.
    /// </summary>
    [SerializeField]
    private List<anim_param_> anim_param_list_ = new List<anim_param_>();

    /// <summary>
    /// Must run before the animation methods, which iterate the event lists filled here. is_spawn_
    /// stays false until both spawn loops have finished.
    /// </summary>
    public void SetLaucherData(System.Action<string> call_back = null)
	{
		//リセット
		Reset();

		//保存情報の取得
		menu_system_ = GameSystem.instance.data_system.menu_system;
		//プール情報の取得
		pool_ = GameSystem.instance.pool_system;
		//コールバック情報の設定
		call_back_ = call_back;
		is_spawn_ = false;

		collider_list_.Clear();

        //ランチャー情報の取得
        int index = 0;
        foreach(WebClient.Struct.LauncherInfo launcher_info in menu_system_.launcher_info)
        {
			//生成位置の取得
            Transform spawn_position = null;
			// Indices 0 to 3 use the first spawn prefab, 4 uses the second, and 5 to 7 use the
			// third. The name, anchor and position lists need an entry for every launcher index.
			switch(index)
			{
                case 0:
					spawn_position = spawn_obj_[0];
					break;
                case 2:
					spawn_position = spawn_obj_[0];
					break;
                case 3:
					spawn_position = spawn_obj_[0];
					break;
                case 1:
					spawn_position = spawn_obj_[0];
					break;
                case 4:
					spawn_position = spawn_obj_[1];
					break;
                case 7:
					spawn_position = spawn_obj_[2];
					break;
                case 6:
					spawn_position = spawn_obj_[2];
					break;
                case 5:
					spawn_position = spawn_obj_[2];
					break;
			}
			//アンカーに生成する
            Transform anchor = main.prefab_manager_.GetAnchor(launcher_anchor_[index]);
			//生成情報の取得
			Transform launcher = pool_.Spawn("Menu", spawn_position, Vector3.zero, Quaternion.identity, anchor);
			launcher.name = launcher_button_name_[index];
            launcher.localPosition = launcher_position_[index];
            launcher.localScale = Vector3.one;
            //HomeUIButtonの取得
			HomeUIButton button = launcher.GetComponent<HomeUIButton>();
			//情報の記録
            button.SetLauncherData(launcher_info, index, PushLancher);
            //アニメーション情報の記録
            button.anim_.SetParam
            (
                anim_param_list_[index].param_start_ ,
                anim_param_list_[index].param_end_ ,
                anim_param_list_[index].axis_
            ) ;
            //当たり判定識別用
			BoxCollider collider = launcher.GetComponentInChildren<BoxCollider>();
			// Colliders are collected here so that SetCollider can toggle every spawned launcher
			// and package together.
			collider_list_.Add(collider);


			//リストにランチャー情報を追加
            launcher_list_.Add(launcher);
			launcher_event_list_.Add(button);
            index++;
        }
        // index is not reset, so with 8 launchers and 2 packages, the packages read positions and
        // animation parameters 8 and 9.
        HomePackageIcon icon = null;
		//パッケージの情報取得
		foreach(var info in menu_system_.package_info)
        {
			//生成情報の取得
			Transform launcher = pool_.Spawn("Menu", spawn_obj_[3], Vector3.zero, Quaternion.identity, main.prefab_manager_.GetAnchor(Anchor.TopLeft));
            launcher.localPosition = launcher_position_[index];
            launcher.localScale = Vector3.one;
			//パッケージアイコン取得
			icon = launcher.GetComponent<HomePackageIcon>();
            icon.SetPackageData(info, PushPackage);
            //アニメーション情報の記録
            icon.anim.SetParam
            (
                anim_param_list_[index].param_start_ ,
                anim_param_list_[index].param_end_ ,
                anim_param_list_[index].axis_
            ) ;
            //当たり判定識別用
			BoxCollider collider = icon.box_collider;
			collider_list_.Add(collider);

			//リストにランチャー情報を追加
            launcher_list_.Add(launcher);
			package_event_list_.Add(icon);
            index++;
		}
        
        //生成終わり
		is_spawn_ = true;
    }

    //ランチャーのアニメーションを開始する
    public void LauncherPlayAnimation()
    {
		//アニメーションが終わったかどうかを出す
        is_anim_end_ = false;

        //回す
		foreach(HomeUIButton button in launcher_event_list_)
        {
            //アニメーションを再生
            button.anim_.play() ;
        }
		foreach(HomePackageIcon icon in package_event_list_)
        {
            //アニメーションを再生
			icon.anim.play() ;
		}
        
        //アニメーション終わりを待つ処理
        StartCoroutine(WaitAnimation());
	}

    //ランチャーのアニメーションを逆再生する
    public void LauncherReverseAnimation()
    {
		//アニメーションが終わったかどうかを出す
        is_anim_end_ = false;

        //回す
		foreach(HomeUIButton button in launcher_event_list_)
        {
            //アニメーションを再生
		    button.anim_.reverse() ;
        }
		foreach(HomePackageIcon icon in package_event_list_)
        {
			//アニメーションを再生
			icon.anim.reverse() ;
		}

		//アニメーション終わりを待つ処理
		StartCoroutine(WaitAnimation());
	}
    
    //アニメーション終了待ち
    private IEnumerator WaitAnimation()
    {
        // Only the last launcher, and the last package when there is one, are checked, so those
        // are treated as finishing last. launcher_event_list_ must not be empty here, because its
        // last element is read unconditionally.
        while( true )
        {
			//パッケージがある場合は最後のランチャーと最後のパッケージの両方の終了を待つ
			if(package_event_list_.Count > 0)
			{
				//表示されているランチャーすべてのアニメーションが終わったら処理を抜ける
				if(launcher_event_list_[launcher_event_list_.Count - 1].anim_.isEnd() == true && package_event_list_[package_event_list_.Count - 1].anim.isEnd() == true)
				{
					break ;
				}
			}
			else
			{
				if(launcher_event_list_[launcher_event_list_.Count - 1].anim_.isEnd() == true)
				{
					break ;
				}
			}

			//1フレーム待つ
			yield return null ;
		}

		//1f待つ
		yield return null ;

        //アニメーションが終わったかどうかを返す
        is_anim_end_ = true;
    }

	//ランチャーが押された処理
	public void PushLancher(int launcher_type, int is_open)
	{
		//プレハブ名の参照が必要
		string prefab_name = string.Empty;
        // Types 0 to 7 map to icon prefab names. Any other type leaves prefab_name empty, and the
        // callback still receives that empty string.
        switch(launcher_type)
        {
            case 0:
				prefab_name = "HomeMemberIcon";
				break;
            case 1:
				prefab_name = "HomeGashaIcon";
				break;
            case 2:
				prefab_name = "HomeMemoriaIcon";
				break;
            case 3:
				prefab_name = "HomeArenaIcon";
				break;
            case 4:
				prefab_name = "HomeMissionIcon";
				break;
            case 5:
				prefab_name = "HomeGiftIcon";
				break;
            case 6:
				prefab_name = "HomeChallengeIcon";
				break;
            case 7:
				prefab_name = "HomeShopIcon";
				break;
        }
		//リストから選択しているランチャーを取る
		if(call_back_ != null)
		{
			call_back_(prefab_name);
		}
	}

	//パッケージの押された処理
	public void PushPackage(int package_id)
	{
		//初回の情報保存
		if(first_open_package_ == false)
		{
			// The window is spawned from the "Shop" pool on the first package press and is reused
			// on later presses.
			PoolSystem pool = GameSystem.instance.pool_system;
			Transform trans = null ;
			//ウィンドウの生成
			trans = pool.Spawn( "Shop" , package_window_trans_ , Vector3.zero , Quaternion.identity , main.prefab_manager_.GetAnchor(Anchor.Centor) ) ;
			trans.localPosition = Vector3.zero;
			trans.localScale = Vector3.one;
			//パッケージウィンドウ取得
			package_window_ = trans.GetComponent<HomePackage>();
			first_open_package_ = true;
		}

		//情報の取得が必要であれば
		if(package_data_.CheckNeedStartAPI(package_id) == true)
		{
			//API処理
			getPackageInfoAPI API = new getPackageInfoAPI();
			API.Request(package_id);
			//終わったらデータ取る
			StartCoroutine(GetPackage(package_id, API));
		}
		else
		{
			//情報（ショップのアイテムデータ）を取得
			WebClient.Struct.ShopItemData item_data = package_data_.ReturnNeedData(package_id);
			//ショップアイテムデータに応じて特殊アイコンのタイマーを修正する
			package_window_.call_back = CheckNeedPackageIcon;
			if(package_first_open == false)
			{
				package_first_open = true;
				package_window_.SetPackageData(item_data);
			}
			else
			{
				package_window_.SetWindowData(item_data);
			}
		}
	}

	//パッケージ情報取得
	IEnumerator GetPackage(int package_id, getPackageInfoAPI API)
	{
		// Polls API.is_end once per frame before it reads item_data.
		while(true)
		{
			//終わるまで待つ
			if(API.is_end == true)
			{
				break;	
			}
			yield return null;
		}

		//情報（ショップのアイテムデータ）を保存
		package_data_.SetData(package_id, API.item_data);

		//ショップアイテムデータに応じて特殊アイコンのタイマーを修正する
		package_window_.call_back = CheckNeedPackageIcon;
		if(package_first_open == false)
		{
			package_first_open = true;
			package_window_.SetPackageData(API.item_data);
		}
		else
		{
			package_window_.SetWindowData(API.item_data);
		}
	}
	
	//ショップの回数情報リセット・ランチャーから削除するかどうかのチェック
	public void CheckNeedPackageIcon(WebClient.Struct.ShopItemData data)
	{
		//指定のアイテム一を検索して購入可能回数を減らす
		//指定のアイテム情報を取得
		//保存している情報の購入可能回数を減らす
		package_data_.DownPayCount(data);

		//購入可能数が0以下の時
		if(data.limit_max_pay_count <= 0)
		{
			//ショップアイテムIDを照らし合わせパッケージ情報IDを検索
			int package_id = package_data_.ReturnPackageId(data);
			//同じものがランチャーリストにあるならそのリストから除く
			for(int i = 0; i < package_event_list_.Count; i++)
			{
				// A matching icon is despawned and dropped from package_event_list_, so later
				// play, reverse and WaitAnimation calls no longer see it.
				if(package_event_list_[i].info_.package_id == package_id)
				{
					GameSystem.instance.pool_system.Despawn("Menu", package_event_list_[i].transform, 0f);
					package_event_list_.RemoveAt(i);
				}
			}
		}

		//終わり
		GameSystem.instance.button_system.state = ButtonState.Normal;
    }
    
    //アイコンに設定している当たり判定の切り替え
    public void SetCollider(bool value)
    {
		foreach(BoxCollider box in collider_list_)
        {
            box.enabled = value;
        }
    }
    
    //生成情報のリセット
    private void Reset()
    {
		// Despawns everything the previous SetLaucherData spawned; collider_list_ is cleared by
		// SetLaucherData itself.
		foreach(Transform trans in launcher_list_)
		{
			//生成した素材画像を消す
			pool_.Despawn("Menu", trans);
		}
		//消した画像を生成リストから消す
        launcher_list_.Clear();
		launcher_event_list_.Clear();
		package_event_list_.Clear();
    }

    /// <summary>
    /// Caches the current scene main cast to HomeMain. When it is not a HomeMain the result is
    /// null, and the cast is tried again on the next access.
    /// </summary>
    private HomeMain main
    {
        get
        {
            if( main_ == null )
            {
                main_ = MenuMainBase.current_scene_main as HomeMain ;
            }

            return main_ ;
        }
    }

	public bool is_spawn{get{ return is_spawn_; }}

	//外部からのアニメーションの終わり判定の取得・代入
	public bool is_anim_end
	{
		// The setter lets callers clear or force the flag outside LauncherPlayAnimation and
		// LauncherReverseAnimation.
		set{ is_anim_end_ = value; }
		get{ return is_anim_end_ ; }
	}
}

/// <summary>
/// Two parallel lists in which package_id_[i] and data_[i] belong together. SetData appends to
/// both, which keeps the indices aligned.
/// </summary>
public class HomePackageData
{
	//パッケージ情報ID
	private List<int> package_id_ = new List<int>();
	//ショップアイテム情報(パッケージ情報と一致)
	private List<WebClient.Struct.ShopItemData> data_ = new List<WebClient.Struct.ShopItemData>();

	//外部からのデータの取込
    public void SetData(int package_id,WebClient.Struct.ShopItemData item_data)
	{
		// Duplicates are not checked here; PushPackage calls CheckNeedStartAPI before any request
		// that leads to this.
		package_id_.Add(package_id);
		data_.Add(item_data);
	}

	//初回の情報取得に行くかどうか
    public bool CheckNeedStartAPI(int package_id)
	{
		//パッケージ情報IDを探索を行い、なければAPIが必要
		foreach(int id in package_id_)
		{
			//一緒であればリターンでFalse
			if(package_id == id)
			{
				return false;
			}
		}
		//データがなかったのでTrue
		return true;
    }

	//パッケージ情報IDを返す
	public int ReturnPackageId(WebClient.Struct.ShopItemData data)
	{
		for(int i = 0; i < data_.Count; i++)
		{
			//ショップアイテムすべてを検索
			//見つかったらパッケージIDを返す
			if(data_[i].item_id == data.item_id)
			{
				return package_id_[i];
			}
		}
		return 0;
	}

	//外部から取得するデータの返却
	public WebClient.Struct.ShopItemData ReturnNeedData(int package_id)
	{
		//リストをすべて探索
		for(int i = 0; i < package_id_.Count; i++)
		{
			//パッケージ情報IDが一致したら
			if(package_id == package_id_[i])
			{
				//データを返す
				return data_[i];
			}
		}
		// Returns null for a package id that has not been cached.
		return null;
	}

	//購入可能数を減らす
	public void DownPayCount(WebClient.Struct.ShopItemData data)
	{
		// Every entry with the same manage_shop_id is decremented, so a single purchase lowers all
		// cached packages that share that shop id.
		for(int i = 0; i < package_id_.Count; i++)
		{
			//ショップ管理IDが一致したら
			if(data.manage_shop_id == data_[i].manage_shop_id)
			{
				//購入可能数を減らす
				data_[i].limit_max_pay_count -= 1;
			}
		}
	}
}
