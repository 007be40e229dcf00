// The host's stand-in (the player that Unity's runtime would be): the device's answers to the game's Java plug-in calls.
using System;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// What the Android side would answer: the permission plug-in grants every permission (hasPermission is true;
	/// a request is answered "OK" through CallbackPermit, as UnitySendMessage would). Other calls get the default.
	/// </summary>
	public static class Device
	{
		public static object AnswerJavaCall(string class_name, string member, object[] args, Type return_type)
		{
			switch (member)
			{
				case "hasPermission":
					return true;
				case "requestPermission":
					foreach (AndroidPermission permission in UnityEngine.Object.FindObjectsOfType<AndroidPermission>())
					{
						permission.gameObject.SendMessage("CallbackPermit", "OK", SendMessageOptions.DontRequireReceiver);
					}
					return null;
				default:
					return null;
			}
		}
	}
}
