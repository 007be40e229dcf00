/*
 * Builds and owns the battle screen UI. Start loads each prefab from Resources into one shared
 * pool tag under a screen anchor, registers it, and marks it as not yet started. is_Start turns
 * true only once Start has finished and every loaded piece has run BattleUIBase.Start. SceneChange
 * notifies every registered piece and then despawns the whole tag at once. Other code reaches each
 * piece through the typed properties.
 */
using UnityEngine;
using System.Collections.Generic;
using Battle.UI;

public class BattleUIControl : MonoBehaviour, IAnchorHolder
{
	/// <summary> 戦闘メニューのプールタグ </summary>
	private const string battle_menu_pool_tag_ = "BattleMenu";
	[SerializeField]
	private BattleMain battle_main_;
	[SerializeField]
	private Camera ui_camera_;
	/// <summary>
	/// Indexed by casting an Anchor value to int, so the array order must follow the enum order.
	/// </summary>
	[SerializeField]
	private Transform[] anchors_;
	/// <summary>
	/// Resource paths passed to BattleUILoad in Start; each must name a prefab carrying a
	/// BattleUIBase component.
	/// </summary>
	[SerializeField]
	string skill_name_manager_path;
	[SerializeField]
	string command_battle_menu_path;
	[SerializeField]
	string anime_contrrol_path;
	[SerializeField]
	string speed_control_path;
	[SerializeField]
	string menu_control_path;
	[SerializeField]
	string damage_sprite_manager_path;
	[SerializeField]
	string buff_name_sprite_manager_path;
	[SerializeField]
	string overkill_sprite_manager_path;
	[SerializeField]
	string hit_sprite_manager_path;
	[SerializeField]
	string battle_log_manager_path;
	[SerializeField]
	string kizuna_gauge_path;
	[SerializeField]
	string kizuna_gauge_enemy_path;
	[SerializeField]
	string order_icon_maanager_path;
	[SerializeField]
	string tresure_info_path;
	[SerializeField]
	string wave_info_path;
	[SerializeField]
	string friends_status_info_path;
	[SerializeField]
	string unison_attack_line_path;
	[SerializeField]
	string nav_bar_path;
	[SerializeField]
	string skill_information_path;
	[SerializeField]
	string chain_bonus_control_path;
	[SerializeField]
	string hit_count_control_path;
	[SerializeField]
	string passive_start_effect_path;
	[SerializeField]
	string commandbattle_playerselect_path;
	/// <summary>
	/// Set only as the last step of Start.
	/// </summary>
	private bool  is_load_;

	public BattleMain battle_main
	{
		get { return battle_main_;}
	}

	/// <summary>
	/// These stay null until Start has loaded them.
	/// </summary>
	public DamageSpriteManager damage_sprite_manager { get; private set; }
	public OverkillSpriteManager overkill_sprite_manager { get; private set; }
	public BuffNameSpriteManager buff_name_sprite_manager { get; private set; }
	public HitSpriteManager hit_sprite_manager { get; private set; }
    public BattleAnimeControl anime_control { get; private set; }
    public BattleSpeedControl battle_speed_control { get; private set; }
    public QuestMenu menu_control { get; private set; }
    public SkillNameManager skill_name_manager { get; private set; }
    public CommandBattleMenuManager command_battle_menu_manager { get; private set; }
    public Battle.UI.BattleOrderIconManager order_icon_maanager { get; private set; }
	public BattlUITresureBoxInfo tresure_info { get; private set; }
	public BattlUIWaveInfo wave_info { get; private set; }
	public  BattleUIFriendsStatusInfo friends_status_info { get; private set; }
    public BattleLogManager battle_log_manager { get; private set; }
	public KizunaGaugeController kizuna_gauge_controller { get; private set; }
	/// <summary>
	/// Stays null unless the arena condition in Start is met.
	/// </summary>
	public KizunaGaugeControllerEnemy kizuna_gauge_controllerenemy { get; private set; }
	public UnisonAttackLineController unison_attack_line_controller { get; private set; }
	public PassiveStartEffectController passive_start_effect_controller { get; private set; }
	public BattleNavBarController navbar_controller { get; private set; }
	public BattleSkillInformation skill_information_controller { get; private set; }
	public BattleChainBonusController chain_bonus_controller { get; private set; }
	public BattlUIHitCountManager hit_count_manager { get; private set; }
	public CommandBattlePlayerSelect commandbattle_playerselect { get; private set; }
	/// <summary>
	/// A plain empty object, not pooled and not in ui_list_, so SceneChange does not despawn it.
	/// </summary>
	public GameObject hp_gauge_anchor { get; private set; }

	/// <summary>
	/// BattleUILoad adds each loaded piece here, and BattleUIBase.Start removes it again. Pieces
	/// from BattleUIInstantiate are never added.
	/// </summary>
	public List<BattleUIBase> ui_not_start_list = new List<BattleUIBase>(); // StartしていないUIのリスト
	/// <summary>
	/// Holds every piece spawned by either load method, for the notification pass in SceneChange.
	/// </summary>
	private List<BattleUIBase> ui_list_ = new List<BattleUIBase>(); // UIのリスト

	public bool is_Start
	{
		get 
		{
			// Example: with Start finished but two pieces still waiting for their own Start, this
			// is false.
			return ui_not_start_list.Count == 0 && is_load_ == true;
		}
	}

	public Camera ui_camera
	{
		get{return ui_camera_;}
	}

	/// <summary> アンカーを取得 </summary>
	public Transform GetAnchor( Anchor anchor )
	{
		// Throws if anchors_ has no entry for the requested value.
		return anchors_[(int)anchor];
	}

	/// <summary> シーン遷移 </summary>
	public void SceneChange()
	{
		// Activeを落とされるとDestroyの順番が分からない(StopChaseも間に合わない)ので保存してシーン遷移のタイミングでまとめてDestroy
		foreach ( var ui in ui_list_ )
		{
			// Every registered piece gets its callback while it is still spawned. The list is
			// cleared before the pool tag is emptied.
			ui.OnSceneChange();
		}
		ui_list_.Clear();
		battle_main.battle_state.UiSetActive( true );

		// Returns every object spawned under the tag, including those from BattleUIInstantiate, in
		// one call.
		GameSystem.instance.pool_system.DespawnAll( battle_menu_pool_tag_ );
	}


	// Use this for initialization
	private void Start () {
        // 戦闘メニューのプール作成
		GameSystem.instance.pool_system.CreateTag( battle_menu_pool_tag_ );

		//MenuControlを指定したアンカーに生成
       	menu_control = (QuestMenu)BattleUILoad( menu_control_path, this.GetAnchor( Anchor.TopRight ) );

		// Later steps read pieces loaded here. chain_bonus_controller must exist before the enemy
		// gauge check, and command_battle_menu_manager before the panel depths are set.
		order_icon_maanager = (Battle.UI.BattleOrderIconManager)BattleUILoad( order_icon_maanager_path, this.GetAnchor( Anchor.BottomRight ) );
		tresure_info = (BattlUITresureBoxInfo)BattleUILoad( tresure_info_path, this.GetAnchor( Anchor.TopRight ) );
		battle_speed_control = (BattleSpeedControl)BattleUILoad( speed_control_path, this.GetAnchor( Anchor.TopRight ) );
		damage_sprite_manager = (DamageSpriteManager)BattleUILoad( damage_sprite_manager_path, this.GetAnchor( Anchor.Centor ) );
		wave_info = (BattlUIWaveInfo)BattleUILoad( wave_info_path, this.GetAnchor( Anchor.TopLeft ) );

		buff_name_sprite_manager = (BuffNameSpriteManager)BattleUILoad( buff_name_sprite_manager_path, this.GetAnchor( Anchor.Centor ) );
		anime_control = (BattleAnimeControl)BattleUILoad( anime_contrrol_path, this.GetAnchor( Anchor.Centor ) );
        skill_name_manager = (SkillNameManager)BattleUILoad( skill_name_manager_path, this.GetAnchor( Anchor.Centor ) );
		unison_attack_line_controller = (UnisonAttackLineController)BattleUILoad( unison_attack_line_path, this.GetAnchor( Anchor.Centor ) );
		passive_start_effect_controller = (PassiveStartEffectController)BattleUILoad( passive_start_effect_path, this.GetAnchor( Anchor.Centor ) );

		battle_log_manager = (BattleLogManager)BattleUILoad( this.battle_log_manager_path, this.GetAnchor( Anchor.CentorLeft ) );

		friends_status_info = (BattleUIFriendsStatusInfo)BattleUILoad( this.friends_status_info_path, this.GetAnchor( Anchor.BottomLeft ) );

		command_battle_menu_manager = (CommandBattleMenuManager)BattleUILoad( command_battle_menu_path, this.GetAnchor( Anchor.BottomRight ) );

		navbar_controller = (BattleNavBarController)BattleUILoad( nav_bar_path, this.GetAnchor( Anchor.BottomLeft ) );

		skill_information_controller = (BattleSkillInformation)BattleUILoad( skill_information_path, this.GetAnchor( Anchor.Centor ) );

		chain_bonus_controller = (BattleChainBonusController)BattleUILoad( chain_bonus_control_path, this.GetAnchor( Anchor.TopLeft ) );

		hit_count_manager = (BattlUIHitCountManager)BattleUILoad( hit_count_control_path, this.GetAnchor( Anchor.TopRight ) );

		// Container under the centre anchor for HP gauges.
		hp_gauge_anchor = MakeObject( "HPGaugeAnchor", GetAnchor( Anchor.Centor) );

		// キズナゲージはチェインボーナスに影響する
		kizuna_gauge_controller = (KizunaGaugeController)BattleUILoad( kizuna_gauge_path, this.GetAnchor( Anchor.TopRight ) );
		BattleDataSystem battle_data_system = GameSystem.instance.data_system.battle_data_system;
		// The enemy bond gauge is loaded only when chain bonus is off, the battle is an arena
		// battle and its type is not Boss.
		if( chain_bonus_controller.EnabledChainBonus() == false &&
			battle_data_system.battle_type == BattleDataSystem.BATTLE_TYPE.ARENA && battle_data_system.type != BattleDataSystem.Type.Boss )
		{
			this.kizuna_gauge_controllerenemy = (KizunaGaugeControllerEnemy)BattleUILoad( kizuna_gauge_enemy_path, this.GetAnchor( Anchor.TopLeft ) );
		}
		commandbattle_playerselect = (CommandBattlePlayerSelect)BattleUILoad(commandbattle_playerselect_path, this.GetAnchor(Anchor.Centor));

		// スピードコントロールを配置
		this.battle_speed_control.transform.localPosition = new Vector3( -245, -40f, 0f );

		// スビードコントロールのパネルをCommandBattleMenuの前面に配置
		this.battle_speed_control.gameObject.AddComponent<UIPanel>().depth = command_battle_menu_manager.panel_.depth + 1;

		// メニューのパネルをCommandBattleMenuの前面に配置
		this.menu_control.gameObject.AddComponent<UIPanel>().depth = command_battle_menu_manager.panel_.depth + 1;

		// 3点リーダーを左にずらす
		this.menu_control.transform.localPosition = new Vector3( -80f, -40f, 0f );
		// Set last, so is_Start cannot report ready while the loading above is still running.
		is_load_ = true;
	}

	/// <summary> BattleUIで使用するオブジェクトをロード </summary>
	public BattleUIBase BattleUILoad( string path, Transform anchor )
	{
		// A wrong path makes Resources.Load return null, and the name lookup on the next lines
		// then fails.
		Transform tf_src = Resources.Load<Transform>( path );
		Transform tf     = GameSystem.instance.pool_system.Spawn( battle_menu_pool_tag_, tf_src, Vector3.zero, Quaternion.identity, anchor );
		// Gives the spawned object the prefab name plus "(Clone)".
		tf.name = tf_src.name + "(Clone)";
		// Null if the prefab has no BattleUIBase, which makes the assignment to ui_control below
		// fail.
		BattleUIBase ui  = tf.GetComponent<BattleUIBase>();
		ui_list_.Add( ui );

		// The pool may return a reused instance, so the local position and scale are set again on
		// every spawn.
		tf.localPosition = Vector3.zero;
		tf.localScale    = Vector3.one;

		// Set here so that the piece's later Start can find this controller and leave
		// ui_not_start_list.
		ui.ui_control = this;

		// Layer設定
		Utility.SetLayerAllChildren( tf, LayerMask.NameToLayer( "UIMain" ) );
		
		// Added only after ui_control is set, so the piece's Start can remove it.
		this.ui_not_start_list.Add( ui );

		return ui;
	}

	/// <summary> BattleUIのオブジェクトを複製 </summary>
	public BattleUIBase BattleUIInstantiate( Transform src, Transform anchor )
	{
		// Unlike BattleUILoad, the piece is not added to ui_not_start_list, so it never holds back
		// is_Start.
		Transform tf = GameSystem.instance.pool_system.Spawn( battle_menu_pool_tag_, src, Vector3.zero, Quaternion.identity, anchor );
		BattleUIBase ui = (BattleUIBase)tf.GetComponent( typeof( BattleUIBase ) );
		ui_list_.Add( ui );
		
		// Parent, position and scale are set again after the spawn.
		ui.transform.parent         = anchor;
		ui.transform.localPosition  = Vector3.zero;
		ui.transform.localScale     = Vector3.one;
		
		ui.ui_control = this;
		
		return ui;
	}

	/// <summary> アンカー以下に生成 </summary>
	private GameObject MakeObject( string name, Transform anchor ) {
		// Creates an empty object at the anchor's origin with unit scale.
		GameObject obj = new GameObject( name );
		obj.transform.parent        = anchor;
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localScale    = Vector3.one;
		return obj;
	}
}
