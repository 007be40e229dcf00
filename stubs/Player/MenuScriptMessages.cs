// The host's stand-in (the player that Unity's runtime would be): the part of a menu scene's state script (the menu
// scripts are not in the tree) that hands its screens their arguments (the scripts' Message.Send).
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Beside a menu scene's main: each frame, every screen of the list that has appeared (an active object of that
	/// name) and has not had its message yet gets it, as the menu script sent it when the screen was made.
	/// </summary>
	public class MenuScriptMessages : MonoBehaviour
	{
		[System.Serializable]
		private class Message
		{
			public string object_name;
			public string text;
		}

		[SerializeField]
		private List<Message> messages_ = new List<Message>();
		private readonly HashSet<GameObject> sent_ = new HashSet<GameObject>();

		/// <summary>The screen named object_name gets text when it appears (again after it was made anew).</summary>
		public MenuScriptMessages Send(string object_name, string text)
		{
			messages_.Add(new Message { object_name = object_name, text = text });
			return this;
		}

		void Update()
		{
			foreach (Message m in messages_)
			{
				GameObject target = GameObject.Find(m.object_name);
				if (target == null || sent_.Contains(target)) continue;
				sent_.Add(target);
				Modules.LuaScript.LuaMessenger.Send(target, m.text);
			}
		}
	}
}
