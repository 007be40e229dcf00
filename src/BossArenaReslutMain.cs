/*
 * Holds the scene references that the boss arena result flow reads: the result panel controller,
 * the exp and point plate prefabs with the parents they are placed under, and a background prefab.
 * BossArenaResultStateCtrl spawns the plates and stores the spawned components back through the
 * exp_info_plate and point_info_plate setters.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossArenaReslutMain : MenuMainBase {
    [SerializeField]
    private BossArenaResultCtrl boss_arena_result_ctrl_ = null;
    public BossArenaResultCtrl boss_arena_result_ctrl { get { return boss_arena_result_ctrl_; } set { boss_arena_result_ctrl_ = value; } }

    [SerializeField]
    private Transform exp_info_plate_parent_ = null;
    [SerializeField]
    private Transform point_info_plate_parent_ = null;

    /// <summary>
    /// Null until the play state spawns the exp plate and assigns its component here.
    /// </summary>
    private ResultExpInfoPlate exp_info_plate_ = null;
    public ResultExpInfoPlate exp_info_plate { get { return exp_info_plate_; } set { exp_info_plate_ = value; } }
    private ResultPointInfoPlate point_info_plate_ = null;
    public ResultPointInfoPlate point_info_plate { get { return point_info_plate_; } set { point_info_plate_ = value; } }

    [SerializeField]
    private ResultExpInfoPlate prefab_exp_info_plate_ = null;
    [SerializeField]
    private ResultPointInfoPlate prefab_point_info_plate_ = null;
    public ResultExpInfoPlate prefab_exp_info_plate { get { return prefab_exp_info_plate_; } }
    public ResultPointInfoPlate prefab_point_info_plate { get { return prefab_point_info_plate_; } }

    public Transform exp_info_plate_parent {
        get { return exp_info_plate_parent_; }
    }

    public Transform point_info_plate_parent {
        get { return point_info_plate_parent_; }
    }

    [SerializeField]
    private Transform back_ground_prefab_ = null;
    public Transform back_ground_prefab {
        get { return back_ground_prefab_; }
    }


    protected override void Start() {
        GameSystem game_system = GameSystem.instance;
        // Creates the "ArenaResult" pool tag that the play state spawns its plates under and the
        // end state despawns.
        game_system.pool_system.CreateTag("ArenaResult");
    }
}
