/// <summary>
/// A component that takes text messages from Lua scripts. A script sends one with
/// Message.Send(object_name, text) (Modules.LuaScript.LuaMessenger); every component of that object
/// implementing this interface receives the text.
/// </summary>
public interface ILuaMessageReciever
{
	void OnRecieveLuaMessage(string message);
}
