// The host's stand-in (the player that Unity's runtime would be): the device's answers to the game's Java plug-in calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// What the Android side would answer: the permission plug-in grants every permission (hasPermission is true;
	/// a request is answered "OK" through CallbackPermit, as UnitySendMessage would). UnityPlayer's currentActivity
	/// is an activity handle; its startActivity, which would open the browser this machine lacks, is logged with the
	/// intent's action, class and address as the game set them. Other calls get the default.
	/// </summary>
	public static class Device
	{
		/// <summary>The intent being made: what the game has set on it (setAction, setClassName, Uri.parse).</summary>
		private static readonly List<string> s_Intent = new List<string>();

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
				case "currentActivity":
					return new AndroidJavaObject("android.app.Activity");
				case "setAction":
				case "setClassName":
				case "parse":
					s_Intent.Add(string.Join(" ", args));
					return null;
				case "startActivity":
					Debug.Log("startActivity: " + string.Join(" ", s_Intent) + " (no browser here)");
					s_Intent.Clear();
					return null;
				default:
					return null;
			}
		}
	}
}
