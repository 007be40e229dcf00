/*
 * Enemy list popup that spawns a drop detail window and a backing object from the pool whenever it
 * is shown while buttons are in the Normal state. It fills the window with the current speedrun
 * floor's enemies. The window's close callback despawns both objects and moves the menu back a
 * state.
 */
using UnityEngine;

public class MenuEnemyList : PopupBase
{
	[SerializeField]
	private MenuPrefabBase menu_base_;
	[SerializeField]
	private Transform window_back_;
	[SerializeField]
	private Transform drop_item_detail_window_prefab_;

	/// <summary>
	/// Guards OnEnable, which Unity calls before Start on first activation, so the data is not set
	/// up twice.
	/// </summary>
	private bool is_start = false;
	
	private Transform window_back_trans_;

	private MissionDropWindow drop_detail_window_;

	private void Start()
	{
		SetEnemyData();
		is_start = true;
	}

	private void OnEnable()
	{
		if(is_start)SetEnemyData();
	}

	private void SetEnemyData()
	{
		if(GameSystem.instance.button_system.isButtonState(ButtonState.Normal))
		{
			GameSystem gameSystem = GameSystem.instance;	
			// Takes two characters starting at index 7 of the floor info id's decimal text as the
			// floor number. Substring throws if that text is shorter than nine characters.
			int floor_no = int.Parse(gameSystem.data_system.speedrun_system.floor_data.floorData.info_id.ToString().Substring(7, 2));
			Transform drop_item_detail_window = gameSystem.pool_system.Spawn("Menu", drop_item_detail_window_prefab_, Vector3.zero, Quaternion.identity, null);
			
			drop_item_detail_window.SetParent(gameObject.transform);
			drop_item_detail_window.localPosition  = Vector3.zero;
			drop_item_detail_window.localScale = Vector3.zero;
			
			window_back_trans_ = gameSystem.pool_system.Spawn("Menu", window_back_, Vector3.zero, Quaternion.identity,gameObject.transform);
			window_back_trans_.localPosition  = Vector3.zero;
			window_back_trans_.localScale  = Vector3.one;

			drop_detail_window_ = drop_item_detail_window.GetComponent<MissionDropWindow>();
			drop_detail_window_.callBack_button = CloseDropItemWindow;
			drop_detail_window_.SetData(gameSystem.data_system.speedrun_system.floor_data.floorData.enemy_list, floor_no, false);
		}
	}

	private void CloseDropItemWindow(GameObject obj_)
	{
		GameSystem.instance.pool_system.Despawn("Menu", window_back_trans_);
		GameSystem.instance.pool_system.Despawn("Menu", obj_.transform);
		menu_base_.NextState("Back");
	}	
}
