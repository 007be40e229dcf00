using System.Collections.Generic;
using UniLua;

/// <summary>
/// The commands of an adventure (story scene) waiting to be played by AdventureCtrl, in order.
/// They come from an event script's lines (AdventureCtrl.load) or from a Lua script through the
/// "Adventure" library this data opens (OpenLib): Adventure.Message(name, text), Background(name),
/// Bgm(name), StopBgm(), Se(name), Voice(name), Wait(seconds), End(), and Count() for the commands
/// still waiting.
/// </summary>
public class AdventureLuaCommandData
{
	public const string LIBRARY_NAME = "Adventure";

	public enum Kind
	{
		Message,
		Background,
		Bgm,
		StopBgm,
		Se,
		Voice,
		Wait,
		End,
	}

	/// <summary>One command: its kind and what it needs (a name, a text, a time in seconds).</summary>
	public class Command
	{
		public Kind kind;
		public string name = string.Empty;
		public string text = string.Empty;
		public float time = 0.0f;
	}

	readonly List<Command> command_list_ = new List<Command>();

	/// <summary>The commands waiting, first to play first.</summary>
	public List<Command> command_list { get { return command_list_; } }

	/// <summary>Number of commands waiting.</summary>
	public int count { get { return command_list_.Count; } }

	public void Add(Command in_command)
	{
		command_list_.Add(in_command);
	}

	public void Add(Kind in_kind, string in_name = "", string in_text = "", float in_time = 0.0f)
	{
		command_list_.Add(new Command { kind = in_kind, name = in_name ?? string.Empty, text = in_text ?? string.Empty, time = in_time });
	}

	/// <summary>Takes the first command waiting, or null.</summary>
	public Command Dequeue()
	{
		if (command_list_.Count == 0)
		{
			return null;
		}
		Command command = command_list_[0];
		command_list_.RemoveAt(0);
		return command;
	}

	public void Clear()
	{
		command_list_.Clear();
	}

	/// <summary>Opens the "Adventure" library on a Lua state, adding to this data.</summary>
	public int OpenLib(ILuaState lua)
	{
		NameFuncPair[] funcs = {
			new NameFuncPair("Message", LuaMessage),
			new NameFuncPair("Background", LuaBackground),
			new NameFuncPair("Bgm", LuaBgm),
			new NameFuncPair("StopBgm", LuaStopBgm),
			new NameFuncPair("Se", LuaSe),
			new NameFuncPair("Voice", LuaVoice),
			new NameFuncPair("Wait", LuaWait),
			new NameFuncPair("End", LuaEnd),
			new NameFuncPair("Count", LuaCount),
		};
		lua.L_NewLib(funcs);
		return 1;
	}

	int LuaMessage(ILuaState lua)
	{
		// Message(text) or Message(name, text).
		if (lua.IsNoneOrNil(2))
		{
			Add(Kind.Message, string.Empty, lua.L_CheckString(1));
		}
		else
		{
			Add(Kind.Message, lua.L_OptString(1, string.Empty), lua.L_CheckString(2));
		}
		return 0;
	}

	int LuaBackground(ILuaState lua)
	{
		Add(Kind.Background, lua.L_CheckString(1));
		return 0;
	}

	int LuaBgm(ILuaState lua)
	{
		Add(Kind.Bgm, lua.L_CheckString(1));
		return 0;
	}

	int LuaStopBgm(ILuaState lua)
	{
		Add(Kind.StopBgm);
		return 0;
	}

	int LuaSe(ILuaState lua)
	{
		Add(Kind.Se, lua.L_CheckString(1));
		return 0;
	}

	int LuaVoice(ILuaState lua)
	{
		Add(Kind.Voice, lua.L_CheckString(1));
		return 0;
	}

	int LuaWait(ILuaState lua)
	{
		Add(Kind.Wait, string.Empty, string.Empty, (float)lua.L_CheckNumber(1));
		return 0;
	}

	int LuaEnd(ILuaState lua)
	{
		Add(Kind.End);
		return 0;
	}

	int LuaCount(ILuaState lua)
	{
		lua.PushInteger(command_list_.Count);
		return 1;
	}
}
