using UniLua;
using UnityEngine;

namespace Modules.LuaScript
{
	/// <summary>
	/// The "Message" library every game script gets (LuaScript.Init): Message.Send(object_name, text)
	/// hands the text to the ILuaMessageReciever components of the active GameObject of that name and
	/// returns how many received it.
	/// </summary>
	public static class LuaMessenger
	{
		public const string LIBRARY_NAME = "Message";

		/// <summary>
		/// Sends the message to the receivers on the named object; returns how many there were (0 when
		/// no active object has that name).
		/// </summary>
		public static int Send(string object_name, string message)
		{
			GameObject target = GameObject.Find(object_name);
			if (target == null)
			{
				Debug.LogWarning("LuaMessenger: no object named " + object_name);
				return 0;
			}
			return Send(target, message);
		}

		/// <summary>Sends the message to the receivers on the given object.</summary>
		public static int Send(GameObject target, string message)
		{
			int count = 0;
			foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
			{
				ILuaMessageReciever reciever = behaviour as ILuaMessageReciever;
				if (reciever != null)
				{
					reciever.OnRecieveLuaMessage(message);
					count++;
				}
			}
			return count;
		}

		/// <summary>Opens the library on a Lua state (the open function of L_RequireF).</summary>
		public static int OpenLib(ILuaState lua)
		{
			NameFuncPair[] funcs = {
				new NameFuncPair("Send", LuaSend),
			};
			lua.L_NewLib(funcs);
			return 1;
		}

		static int LuaSend(ILuaState lua)
		{
			string object_name = lua.L_CheckString(1);
			string message = lua.L_OptString(2, string.Empty);
			lua.PushInteger(Send(object_name, message));
			return 1;
		}
	}
}
