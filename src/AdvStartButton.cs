/*
 * A start button that runs its stored callback: SetCallBuck stores it, and PushStartButton
 * disables the box collider before invoking it so later touches are ignored. With no callback set,
 * a push does nothing and the collider stays enabled.
 */
using UnityEngine;
using Common.UI;

public class AdvStartButton:ButtonObj
{
		AdvStartCallBack call_back_;
		public BoxCollider box_collider_;

		public void SetCallBuck (AdvStartCallBack call_back)
		{
				call_back_ = call_back;
		}

		//------------------------------------------------------------
		// 初期化.
		//------------------------------------------------------------

		public void PushStartButton ()
		{
				if (call_back_ != null) {
						EnableCollider (false);
						call_back_ ();
				}
		}

		//------------------------------------------------------------
		// プライベート.
		//------------------------------------------------------------

		public void EnableCollider (bool value)
		{
				box_collider_.enabled = value;
		}
}
