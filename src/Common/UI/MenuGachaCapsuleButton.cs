/*
 * Long-press notifier that also exposes a public BoxCollider, collider_.
 */
using UnityEngine;
using Common.UI;

namespace Common.UI
{
	public class MenuGachaCapsuleButton : LongPressNotifier
	{
		public BoxCollider collider_;
	}
}
