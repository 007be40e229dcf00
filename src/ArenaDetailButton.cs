/*
 * Forwards a successful push to the ArenaPlayerDetailPopup on target_ as its OK button, then
 * returns the base push result unchanged.
 */
using UnityEngine;
using Common.UI;

public class ArenaDetailButton : ButtonSprite
{
	[SerializeField]
	public GameObject target_;

	override public bool push ()
	{
		bool ret = base.push ();

		if (ret == true) {
			ArenaPlayerDetailPopup detail_popuop = target_.GetComponent<ArenaPlayerDetailPopup> ();
			detail_popuop.PushOKButton ();
		}

		return ret;
	}
}
