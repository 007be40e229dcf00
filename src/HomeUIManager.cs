/*
 * Builds and animates the home screen UI. On spawn it takes a status bar, user data panels, a
 * banner, a coordination button and a launcher from the Menu pool, parents each to a screen anchor
 * and slides them in. Every piece but the launcher gets a MenuMoveAnimation in anim_list_, and the
 * launcher animates through its own manager. PlayAnimation and PlayReverseAnimation drive both.
 * WaitAnimation polls the launcher until it ends and turns colliders back on only while the
 * launcher is shown. The coordination button and the launcher send their taps to NextState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class HomeUIManager : MenuPrefabBase {
	private PoolSystem pool_ = null;
	private MenuLauncherManager launcher_manager_ = null;

	private HomeBanner home_banner_ = null;
	/// <summary>
	/// Taken from the spawned status bar's MenuHomeStatus component, so it stays null until
	/// OnSpawned has run.
	/// </summary>
	[HideInInspector] public MenuHomeStatus home_status_bar_ = null;

	/// <summary>
	/// True after PlayAnimation and false after PlayReverseAnimation; WaitAnimation reads it to
	/// decide whether to turn colliders back on.
	/// </summary>
	private bool in_launcher_ = false;
	/// <summary>
	/// False while a play or reverse pass runs; set true one frame after the launcher reports its
	/// end.
	/// </summary>
	private bool is_anim_end_ = false;

	private MenuPrefabManager menu_prefab_manager_ = null;

	#region SerializeField

	#region object

	[SerializeField][Header( "----- spawn_object -----" )]
	private Transform status_bar_;
	/// <summary>
	/// Holds every spawned Transform, the launcher included. anim_list_ leaves out the launcher,
	/// and collider_list_ holds only the user data and coordination button colliders.
	/// </summary>
	private List<Transform> spawn_list_ = new List<Transform>();

	private List<MenuMoveAnimation> anim_list_ = new List<MenuMoveAnimation>();
	private List<BoxCollider> collider_list_ = new List<BoxCollider>();

	[SerializeField]
	private Transform banner;

	[SerializeField]
	private Transform menu_coordination_button_;

	[SerializeField]
	private Transform Launcher_;

	[SerializeField]
	private List<Transform> user_data_ = new List<Transform>();

	#endregion object

	#region paramater

	[SerializeField][Header( "----- object_position -----" )]
	private Vector3 status_bar_pos_ = new Vector3();

	/// <summary>
	/// Indexed in step with user_data_ and user_data_anim_param_, so both lists need at least as
	/// many entries as user_data_.
	/// </summary>
	[SerializeField]
	private List<Vector3> user_data_pos_ = new List<Vector3>();

	[SerializeField]
	private Vector3 banner_pos_ = new Vector3();

	[SerializeField]
	private Vector3 menu_coordination_button_pos = new Vector3();

	#endregion paramater

	#region animation

	[System.Serializable]
	private class anim_param_ {
		public float param_start_ = 0.0f;
		public float param_end_ = 0.0f;
		public int axis_ = 0;
	}

	[SerializeField][Header( "----- animation_param -----" )]
	private anim_param_ status_bar_anim_param_ = new anim_param_();

	[SerializeField]
	private List<anim_param_> user_data_anim_param_ = new List<anim_param_>();

	[SerializeField]
	private anim_param_ banner_anim_param_ = new anim_param_();

	[SerializeField]
	private anim_param_ menu_coordination_button_anim_param_ = new anim_param_();

	#endregion animation

	#endregion SerializeField


	/// <summary>
	/// Runs once per spawn and builds everything in a fixed order. The launcher must exist before
	/// PlayAnimation, which dereferences launcher_manager_. collider_list_, spawn_list_ and
	/// anim_list_ are cleared here, so a second spawn starts from empty lists.
	/// </summary>
	private void OnSpawned() {
		HomeMain main = MenuMainBase.current_scene_main as HomeMain;
		main.SetHomeUIManager( this );
		menu_prefab_manager_ = main.prefab_manager_;
		pool_ = GameSystem.instance.pool_system;

		collider_list_.Clear();
		spawn_list_.Clear();
		anim_list_.Clear();

		CheckNotice();
		CreateStarusBar();
		CreateUserData();
		CreateBannar();
		CreateMenuCoordinationButton();
		CreateLauncher();

		PlayAnimation();
	}

	/// <summary>
	/// お知らせのチェック
	/// </summary>
	private void CheckNotice() {
		var param = GameSystem.instance.data_system.data_param;

		// The information web view opens only when at least one of the three login bonus lists has
		// entries. Buttons then stay in Popup until CloseNotice sets them back to Normal.
		if( param.LoginbonusMonthlyData.Count <= 0 &&
			param.LoginbonusAchievementDataList.Count <= 0 &&
			param.LoginbonusSpecialDataList.Count <= 0 ) {
			return;
		}

		GameSystem.instance.button_system.state = ButtonState.Popup;
		GameSystem.instance.web_view_system.close_call_back = CloseNotice;
		Utility.OpenInformationWebView();
	}

	public void CloseNotice() {
		GameSystem.instance.button_system.state = ButtonState.Normal;
	}

	/// <summary>
	/// ステータスバーの生成
	/// </summary>
	private void CreateStarusBar() {
		Transform sTransform = pool_.Spawn( "Menu", status_bar_
			, Vector3.zero, Quaternion.identity, null );
		Anchor anchor = Anchor.TopLeft;
		Transform parent = menu_prefab_manager_.GetAnchor( anchor );
		sTransform.SetParent( parent );
		sTransform.localPosition = status_bar_pos_;
		sTransform.localScale = Vector3.one;

		MenuMoveAnimation a_script = sTransform.gameObject.GetComponent<MenuMoveAnimation>();
		// A pooled object may already carry a MenuMoveAnimation from an earlier spawn, so it is
		// reused rather than added again.
		if( a_script == null ) a_script = sTransform.gameObject.AddComponent<MenuMoveAnimation>();
		a_script.SetParam( status_bar_anim_param_.param_start_, status_bar_anim_param_.param_end_, status_bar_anim_param_.axis_ );

		home_status_bar_ = sTransform.GetComponent<MenuHomeStatus>();

		spawn_list_.Add( sTransform );
		anim_list_.Add( a_script );
	}

	/// <summary>
	/// ユーザーのデータ関係の生成
	/// </summary>
	private void CreateUserData() {
		for( int i = 0; i < user_data_.Count; i++ ) {
			Transform sTransform = pool_.Spawn( "Menu", user_data_[i]
											, Vector3.zero, Quaternion.identity, null );
			Anchor anchor = Anchor.TopRight;
			Transform parent = menu_prefab_manager_.GetAnchor( anchor );
			sTransform.name = user_data_[i].name;
			sTransform.SetParent( parent );
			sTransform.localPosition = user_data_pos_[i];
			sTransform.localScale = Vector3.one;

			MenuMoveAnimation a_script = sTransform.gameObject.GetComponent<MenuMoveAnimation>();
			if( a_script == null ) a_script = sTransform.gameObject.AddComponent<MenuMoveAnimation>();
			a_script.SetParam( user_data_anim_param_[i].param_start_, user_data_anim_param_[i].param_end_, user_data_anim_param_[i].axis_ );

			// Only the first BoxCollider found in the panel or its children is tracked, and a
			// panel without one adds nothing.
			BoxCollider mBox = sTransform.GetComponentInChildren<BoxCollider>();
			if( mBox != null ) {
				collider_list_.Add( mBox );
			}

			spawn_list_.Add( sTransform );
			anim_list_.Add( a_script );
		}
	}

	/// <summary>
	/// バナーの生成
	/// </summary>
	private void CreateBannar() {
		Transform sTransform = pool_.Spawn( "Menu", banner
										, Vector3.zero, Quaternion.identity, null );
		Anchor anchor = Anchor.BottomLeft;
		Transform parent = menu_prefab_manager_.GetAnchor( anchor );
		sTransform.SetParent( parent );
		sTransform.localPosition = banner_pos_;
		sTransform.localScale = Vector3.one;

		MenuMoveAnimation a_script = sTransform.gameObject.GetComponent<MenuMoveAnimation>();
		if( a_script == null ) a_script = sTransform.gameObject.AddComponent<MenuMoveAnimation>();
		a_script.SetParam( banner_anim_param_.param_start_, banner_anim_param_.param_end_, banner_anim_param_.axis_ );

		home_banner_ = sTransform.GetComponent<HomeBanner>();

		spawn_list_.Add( sTransform );
		anim_list_.Add( a_script );
	}

	/// <summary>
	/// メニューコーディネートボタンの生成
	/// </summary>
	private void CreateMenuCoordinationButton() {
		Transform sTransform = pool_.Spawn( "Menu", menu_coordination_button_
			, Vector3.zero
			, Quaternion.identity
			, null );

		Anchor anchor = Anchor.TopRight;
		Transform parent = menu_prefab_manager_.GetAnchor( anchor );
		sTransform.SetParent( parent );
		sTransform.localPosition = menu_coordination_button_pos;
		sTransform.localScale = Vector3.one;
		sTransform.name = "CoordinationBuuton";

		MenuMoveAnimation a_script = sTransform.gameObject.GetComponent<MenuMoveAnimation>();
		if( a_script == null ) a_script = sTransform.gameObject.AddComponent<MenuMoveAnimation>();
		a_script.SetParam( menu_coordination_button_anim_param_.param_start_, menu_coordination_button_anim_param_.param_end_, menu_coordination_button_anim_param_.axis_ );

		// The button's own collider joins collider_list_ so SetCollider switches it together with
		// the user data panels.
		collider_list_.Add( sTransform.GetComponent<BoxCollider>() );

		MenuPrefabButton b_script = sTransform.GetComponent<MenuPrefabButton>();
		// Button taps go to CallBack, which forwards the state name to NextState.
		b_script.call_back_ = CallBack;

		spawn_list_.Add( sTransform );
		anim_list_.Add( a_script );
	}

	/// <summary>
	/// ランチャーの生成
	/// </summary>
	private void CreateLauncher() {
		Transform sTransform = pool_.Spawn( "Menu", Launcher_
			, Vector3.zero, Quaternion.identity, null );
		Anchor anchor = Anchor.BottomRight;
		Transform parent = menu_prefab_manager_.GetAnchor( anchor );
		sTransform.SetParent( parent );
		// The launcher sits at its anchor's origin and gets no MenuMoveAnimation; its motion runs
		// through launcher_manager_.
		sTransform.localPosition = Vector3.zero;
		sTransform.localScale = Vector3.one;

		launcher_manager_ = sTransform.GetComponent<MenuLauncherManager>();
		// Launcher entries report through the same CallBack, so they also end in NextState.
		launcher_manager_.SetLaucherData( CallBack );

		spawn_list_.Add( sTransform );
	}

	/// <summary>
	/// アニメーションの後始末
	/// </summary>
	public void PlayAnimation() {
		// in_launcher_ is set true before WaitAnimation starts, so colliders come back on once the
		// pass ends.
		is_anim_end_ = false;

		foreach( MenuMoveAnimation a_script in anim_list_ ) {
			a_script.play();
		}

		launcher_manager_.LauncherPlayAnimation();
		in_launcher_ = true;
		StartCoroutine( WaitAnimation() );
	}

	/// <summary>
	/// 逆アニメーションの後始末
	/// </summary>
	public void PlayReverseAnimation() {
		is_anim_end_ = false;

		foreach( MenuMoveAnimation a_script in anim_list_ ) {
			a_script.reverse();
		}

		launcher_manager_.LauncherReverseAnimation();
		in_launcher_ = false;

		// Colliders go off at once on reverse, and WaitAnimation leaves them off because
		// in_launcher_ is now false.
		SetCollider( false );
		launcher_manager_.SetCollider( false );
		home_banner_.SetCollider( false );

		StartCoroutine( WaitAnimation() );
	}

	/// <summary>
	/// アニメーション終了まで待つ
	/// </summary>
	private IEnumerator WaitAnimation() {
		while( true ) {
			// Polls only the launcher's end flag each frame; the MenuMoveAnimation pieces are not
			// checked.
			if( launcher_manager_.is_anim_end == true ) {
				break;
			}
			yield return null;
		}

		// One more frame passes after the launcher ends before colliders and is_anim_end_ change.
		yield return null;

		if( in_launcher_ == true ) {
			SetCollider( true );
			launcher_manager_.SetCollider( true );
			home_banner_.SetCollider( true );
		}

		is_anim_end_ = true;
	}

	/// <summary>
	/// 全体のコリジョンの切り替え
	/// </summary>
	/// <param name="value"></param>
	public void SetCollider( bool value ) {
		// Switches only collider_list_; the launcher and banner colliders are switched through
		// their own SetCollider calls.
		foreach( BoxCollider box in collider_list_ ) {
			box.enabled = value;
		}
	}

	/// <summary>
	/// コールバック
	/// </summary>
	/// <param name="state_name"></param>
	public void CallBack( string state_name ) {
		NextState( state_name );
	}

	//-- property --
	public bool in_launcher { get { return in_launcher_; } }
	/// <summary>
	/// Lets other code wait until a play or reverse pass has fully settled.
	/// </summary>
	public bool is_anim_end { get { return is_anim_end_; } }
}
