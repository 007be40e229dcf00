/*
 * Spawns the selection window from the Menu pool under an anchor and fills it with the background
 * or effect list for the chosen mode; other modes only record window_mode_. DeleteMemory returns
 * everything in the Menu pool category, not only this window.
 */
using UnityEngine;

public class SaveMenuSelectWindowController : MenuSelectWindowController {

	[SerializeField]
	protected Transform back_icon_prefab_;

	[SerializeField]
	protected Transform effect_icon_prefab_;

	protected Transform face_icon_prefab_;

	protected Transform pose_icon_prefab_;



	protected Transform costumeset_icon_prefab_;

	protected Transform headparts_icon_prefab_;

	protected Transform accessorie_icon_prefab_;

	
	public void DeleteMemory()
	{
		GameSystem.instance.pool_system.DespawnAll(PoolCategory.Menu.ToString()); 
	}

	public void CreateWindow( Transform anchor) 
	{
	    // CreateWindow must precede SetWindowItem, which uses the data_system_ and window_ set
	    // here.
	    data_system_ = GameSystem.instance.data_system;

		Transform window_root = 
			GameSystem.instance.pool_system.Spawn(PoolCategory.Menu.ToString(),window_prefab_ , new Vector3(0f, 0f, 0f),new Quaternion(),anchor );

		window_root.localScale = new Vector3(0.6f,1.4f,1.0f);
		window_root.localPosition = new Vector3(0f, 0f, 0f);
		
		window_ = window_root.GetComponent<MenuSelectWindow>();
	}

	public override void SetWindowItem(SelectWindowMode mode)
	{
		window_mode_ = mode;

		switch (mode)
		{
		case SelectWindowMode.Back:
			window_.Init(back_icon_prefab_,data_system_.user_param.back_list);
			break;
		case SelectWindowMode.Effect:
			window_.Init(effect_icon_prefab_,data_system_.user_param.effect_list);
			break;
		}
	}
}
