/*
 * Holds the scene references for a battle: the model root, camera, state manager, UI, effects,
 * system manager and debug system. It exposes them as read-only properties, plus a settable
 * scene_state and a play_auto flag. On Start it shows the battle body, prepares the character
 * spawn pool and creates the pool tags "BackGround", "DropItem" and "Menu".
 */
using UnityEngine;

/// <summary>
/// 戦闘全体の管理を行うクラス
/// </summary>
public class BattleMain : MonoBehaviour
{
    /// <summary>
    /// 戦闘モデル最上位
    /// </summary>
    [SerializeField]
    private BattleModelRoot model_root_;

    /// <summary>
    /// メイヤカメラ
    /// </summary>
    [SerializeField]
    private MayaCamera maya_camera_;

    /// <summary>
    /// 戦闘ステート管理クラス
    /// </summary>
    [SerializeField]
    private BattleStateManager battle_state_;

    /// <summary>
    /// 戦闘UI管理クラス
    /// </summary>
    [SerializeField]
    private BattleUIControl ui_control_;

    /// <summary>
    /// 戦闘エフェクト管理クラス
    /// </summary>
    [SerializeField]
    private BattleEffectControl effect_control_;

    /// <summary>
    /// 戦闘システム管理クラス
    /// </summary>
    [SerializeField]
    private BattleSystemManager battle_system_manager_;

    [SerializeField]
    private GameObject body_;

    [SerializeField]
    private BattleDebugSystem battle_debug_system_ ;
    /// <summary>
    /// Unlike the other fields it is not serialized; it is set only through the scene_state
    /// property.
    /// </summary>
    private SceneState scene_state_ ;

    void Start()
    {
        body_.SetActive(true);

        GameSystem.instance.common_resources.SetCharacterSpawnPool();

        // BattleBackGroundControl spawns and despawns its background under this same tag.
        GameSystem.instance.pool_system.CreateTag("BackGround");
        GameSystem.instance.pool_system.CreateTag("DropItem");

        // メニューUI用
        GameSystem.instance.pool_system.CreateTag("Menu");
    }

    /// <summary>
    /// UIカメラを取得
    /// </summary>
    public Camera ui_camera { get { return ui_control_.ui_camera; } }
    /// <summary>
    /// 戦闘モデル最上位取得
    /// </summary>
    public BattleModelRoot model_root { get { return model_root_; } }
    /// <summary>
    /// 戦闘エフェクト管理クラスを取得
    /// </summary>
    public BattleEffectControl effect_control { get { return effect_control_; } }
    /// <summary>
    /// 戦闘システム管理クラスを取得
    /// </summary>
    public BattleSystemManager battle_system_control { get { return battle_system_manager_; } }
    /// <summary>
    /// 戦闘UI管理クラスを取得
    /// </summary>
    public BattleUIControl ui_control { get { return ui_control_; } }
    /// <summary>
    /// 自動戦闘フラグ
    /// </summary>
    public bool play_auto
    {
        // Keeps no flag of its own: reads and writes go straight to the UI's battle speed control,
        // so the two always agree.
        get { return ui_control_.battle_speed_control.play_auto; }
        set { ui_control_.battle_speed_control.play_auto = value; }
    }

    public MayaCamera maya_camera { get { return maya_camera_; } }
    public BattleStateManager battle_state { get { return battle_state_; } }

	public BattleDebugSystem battle_debug_system{get{return this.battle_debug_system_ ;}}
	public SceneState scene_state{get{return this.scene_state_;}set{this.scene_state_ = value;}}

}
