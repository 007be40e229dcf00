/*
 * Menu button whose push plays an optional sound, then either reports its GameObject name to
 * call_back_ or, when none is set, advances the base state.
 */
using UnityEngine;

public class MenuPrefabButton : MenuPrefabBase
{
	public System.Action<string>							call_back_;
	public string									  push_se_name_							= "";

	/// <summary>
	/// プッシュ押したら呼ばれる
	/// </summary>
	public virtual void Push()
	{
		//pushSE再生
		if(push_se_name_ != "")GameSystem.instance.sound_ctrl.PlaySE(push_se_name_);
		if(call_back_ == null) base.NextState();
		else call_back_(this.gameObject.name);
	}
}
