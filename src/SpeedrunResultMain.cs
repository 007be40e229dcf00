/*
 * Holds the scene-level anchors and prefabs of the speedrun result screen that its sub-controllers
 * read. It also registers the object-pool tags they spawn under.
 */
using UnityEngine;

/// <summary>
/// 走破結果画面のメイン管理
/// </summary>
public class SpeedrunResultMain : MonoBehaviour {
  /// <summary>
  /// These two have no serialized reference; they stay null until some caller assigns them through
  /// the setters.
  /// </summary>
  private SpeedrunResultCtrl speedrun_result_ctrl_;
  public SpeedrunResultCtrl speedrun_result_ctrl { get { return speedrun_result_ctrl_; } set { speedrun_result_ctrl_ = value; } }
  private SpeedrunResultAdvCtrl speedrun_result_adv_ctrl_;
  public SpeedrunResultAdvCtrl speedrun_result_adv_ctrl { get { return speedrun_result_adv_ctrl_; } set { speedrun_result_adv_ctrl_ = value; } }
  [SerializeField]
  private GameObject UICenter_;
  public GameObject UICenter { get { return UICenter_; } }
  [SerializeField]
  private GameObject bottom_;
  public GameObject bottom { get { return bottom_; } }
  [SerializeField]
  private GameObject back_ground_;
  public GameObject back_ground { get { return back_ground_; } }
  [SerializeField]
  private SpeedrunResultCtrl prefab_speedrun_result_ctrl_;
  public SpeedrunResultCtrl prefab_speedrun_result_ctrl { get { return prefab_speedrun_result_ctrl_; } }
  [SerializeField]
  private Transform prefab_speedrun_result_adv_;
  public Transform prefab_speedrun_result_adv { get { return prefab_speedrun_result_adv_; } }
  /// <summary>
  /// SpeedrunResultAdvCtrl.Init takes this as its figure animation and parents the spawned figure
  /// under its transform.
  /// </summary>
  [SerializeField]
  private TransAnimation adv_figure_parent_;
  public TransAnimation adv_figure_parent { get { return adv_figure_parent_; } }
  [SerializeField]
  private Transform prefab_item_window_;
  public Transform prefab_item_window { get { return prefab_item_window_; } }

  /// <summary>
  /// SpeedrunResultAdvCtrl.Init spawns its fade, message window, button and figure under the
  /// SpeedrunResult tag registered here. That makes this Start a prerequisite for that Init.
  /// </summary>
  private void Start()
  {
    GameSystem.instance.pool_system.CreateTag("SpeedrunResult");
    GameSystem.instance.pool_system.CreateTag("Adventure");
    GameSystem.instance.pool_system.CreateTag("Menu");
  }
}
