/*
 * Equip-change drag-drop controller. Start creates the pooled window and passes the user's weapon
 * list to MakeWindowIcon. DropIcon hands a dropped icon to the saucer whose GameObject is the drop
 * surface.
 */
using UnityEngine;
using System.Collections.Generic;

//装備変更のドラッグアンドドロップコントローラー
public class EquipWindowController : DragDropControllerBase
{
	protected DataSystem data_system_;

	[SerializeField]
	protected List<DragDropSaucer> saucer_list_ = new List<DragDropSaucer> ();


	//----------------メモリリークが出るのでインスペクターから指定----------
	[SerializeField]
	protected Transform weapon_icon_prefab_;

	public void Start()
	{
		CreateWindow( );

		data_system_ = GameSystem.instance.data_system;

		MakeWindowIcon( data_system_.user_param.weapon_list, weapon_icon_prefab_ );
	}

	public void MakeWindowIcon(List<UserEquipParam> equip_data,  Transform icon_prefab)
	{
		List<int> id_list = new List<int>();
		foreach(var data in equip_data)
		{
			id_list.Add(data.id);
		}
	}

	public virtual void DropIcon( GameObject icon, GameObject surface)
	{ 
		Debug.Log( " DropIcon = " + surface);

		foreach(var saucer in saucer_list_)
		{
			// Only the first saucer matching the surface gets the icon; a surface matching none
			// leaves it unplaced.
			if (saucer.gameObject == surface)
			{
				saucer.SetIcon( icon );
				return;
			}
		}
	}
}
