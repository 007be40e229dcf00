/*
 * Base for battle UI pieces; on Start each one removes itself from its controller's not-started
 * list.
 */
using UnityEngine;

public class BattleUIBase : MonoBehaviour {

	public BattleUIControl ui_control { get; set; }

	protected virtual void Start()
	{
		if ( this.ui_control != null )
		{
			ui_control.ui_not_start_list.Remove(this);
		}
	}

	public virtual void OnSceneChange() 
	{
	}
}
