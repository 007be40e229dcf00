/*
 * Holds the scene references for the arena result screen: the result window controller, the
 * background plate, the three info-plate prefabs and the parents they are placed under. The
 * instance fields for the plates are not serialized. The result state fills them through the
 * setters after it spawns each prefab, and reads them back later to close the plates. Start
 * registers the "ArenaResult" pool tag, which the result state uses both to spawn the plates and
 * to despawn them.
 */
using UnityEngine;
using MiniJSON;

public class ArenaReslutMain : MenuMainBase
{
	[SerializeField]
	private ArenaResultCtrl arena_result_ctrl_;
	[SerializeField]
	private MenuBackGround bg_plate_;
	/// <summary>
	/// Spawned instance, assigned at runtime by the result state; it stays null until the Play
	/// state spawns it.
	/// </summary>
	private ArenaResultPvpInfoPlate pvp_info_plate_;
	[SerializeField]
	private Transform pvp_info_plate_parent_;
	/// <summary>
	/// Spawned instance, assigned at runtime alongside the other plates.
	/// </summary>
	private ResultExpInfoPlate exp_info_plate_;
	[SerializeField]
	private Transform exp_info_plate_parent_;
	/// <summary>
	/// Spawned instance, assigned at runtime alongside the other plates.
	/// </summary>
	private ResultPointInfoPlate point_info_plate_;
	[SerializeField]
	private Transform point_info_plate_parent_;
	// プレハブ
	[SerializeField]
	private ArenaResultPvpInfoPlate prefab_pvp_info_plate_;
	// プレハブ
	[SerializeField]
	private ResultExpInfoPlate prefab_exp_info_plate_;
	// プレハブ
	[SerializeField]
	private ResultPointInfoPlate prefab_point_info_plate_;
	// 背景
	[SerializeField]
	private Transform back_ground_prefab_;

	public ArenaResultCtrl arena_result_ctrl
	{
		get { return arena_result_ctrl_; }
		set { arena_result_ctrl_ = value; }
	}

	public MenuBackGround bg_plate
	{
		get { return bg_plate_; }
		set { bg_plate_ = value; }
	}

	public ResultExpInfoPlate exp_info_plate
	{
		get { return exp_info_plate_; }
		set { exp_info_plate_ = value; }
	}

	public ResultPointInfoPlate point_info_plate
	{
		get { return point_info_plate_; }
		set { point_info_plate_ = value; }
	}

	public ArenaResultPvpInfoPlate pvp_info_plate
	{
		get { return pvp_info_plate_; }
		set { pvp_info_plate_ = value; }
	}

	public ArenaResultPvpInfoPlate prefab_pvp_info_plate
	{
		get { return prefab_pvp_info_plate_; }
	}

	public ResultExpInfoPlate prefab_exp_info_plate
	{
		get { return prefab_exp_info_plate_; }
	}

	public ResultPointInfoPlate prefab_point_info_plate
	{
		get { return prefab_point_info_plate_; }
	}

	public Transform pvp_info_plate_parent
	{
		get { return pvp_info_plate_parent_; }
	}

	public Transform exp_info_plate_parent
	{
		get { return exp_info_plate_parent_; }
	}

	public Transform point_info_plate_parent
	{
		get { return point_info_plate_parent_; }
	}

	public Transform back_ground_prefab
	{
		get { return back_ground_prefab_; }
	}

	/// <summary>
	/// Registers the pool tag that the result state passes to Spawn for every plate and later to
	/// DespawnAll.
	/// </summary>
	protected override void Start()
	{
		GameSystem.instance.pool_system.CreateTag("ArenaResult");
	}
}
