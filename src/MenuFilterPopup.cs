/*
 * Base filter popup: RunFilter copies the input unchanged into a reused list, and subclasses
 * override it to narrow the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuFilterPopup : MonoBehaviour
{
	public System.Action		push_call_back_;

	protected List<UserEquipParam>	default_list_		= new List<UserEquipParam >();
	protected List<UserEquipParam>	filter_list_		= new List<UserEquipParam >();
	
	public virtual List<UserEquipParam> RunFilter(List<UserEquipParam> in_list)
	{
		// The same filter_list_ instance is returned on every call, so an earlier result changes
		// when the filter runs again.
		filter_list_.Clear();
		foreach(UserEquipParam data in in_list)
		{
			filter_list_.Add(data);
		}

		//絞り込まれたリストを返す
		return filter_list_;
	}

	public void UpDateList()
	{
		GameSystem.instance.sound_ctrl.PlaySE("se_co_0001");
		if(push_call_back_ != null)push_call_back_();
	}
}
