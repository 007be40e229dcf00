// Stands in for the UniLua plug-in's interface ILuaState (a Lua state as C# sees it); LuaState hands every call on to KeraLua (Lua 5.4).
namespace UniLua
{
	/// <summary>A C# function callable from Lua: reads its arguments from the stack, pushes its results and returns how many.</summary>
	public delegate int CSharpFunctionDelegate(ILuaState lua);

	/// <summary>The type of a value on the Lua stack.</summary>
	public enum LuaType
	{
		LUA_TNONE = -1,
		LUA_TNIL = 0,
		LUA_TBOOLEAN = 1,
		LUA_TLIGHTUSERDATA = 2,
		LUA_TNUMBER = 3,
		LUA_TSTRING = 4,
		LUA_TTABLE = 5,
		LUA_TFUNCTION = 6,
		LUA_TUSERDATA = 7,
		LUA_TTHREAD = 8,
	}

	/// <summary>The outcome of a load, a protected call or a resume.</summary>
	public enum ThreadStatus
	{
		LUA_OK = 0,
		LUA_YIELD = 1,
		LUA_ERRRUN = 2,
		LUA_ERRSYNTAX = 3,
		LUA_ERRMEM = 4,
		LUA_ERRERR = 5,
		LUA_ERRFILE = 6,
	}

	/// <summary>Fixed numbers of the Lua API.</summary>
	public static class LuaConstants
	{
		/// <summary>As nresults of Call/PCall: keep every result.</summary>
		public const int LUA_MULTRET = -1;
		/// <summary>Pseudo-index of the registry (Lua 5.4's value).</summary>
		public const int LUA_REGISTRYINDEX = -1000000 - 1000;
		/// <summary>L_Ref's answer for "no reference".</summary>
		public const int LUA_NOREF = -2;
		/// <summary>L_Ref's answer when the referenced value was nil.</summary>
		public const int LUA_REFNIL = -1;
		/// <summary>Registry index of the main thread.</summary>
		public const int LUA_RIDX_MAINTHREAD = 1;
		/// <summary>Registry index of the global table.</summary>
		public const int LUA_RIDX_GLOBALS = 2;
	}

	/// <summary>One entry of a library: the Lua name and the C# function behind it.</summary>
	public struct NameFuncPair
	{
		public string Name;
		public CSharpFunctionDelegate Func;

		public NameFuncPair(string name, CSharpFunctionDelegate func)
		{
			Name = name;
			Func = func;
		}
	}

	/// <summary>
	/// A Lua error raised from C# (by Error, L_Error or a failed argument check). Inside a C# function that
	/// Lua called it becomes a Lua error in the calling script; elsewhere it reaches the C# caller.
	/// </summary>
	public class LuaException : System.Exception
	{
		/// <summary>True when the error value is the one on top of the Lua stack (Error()), not Message.</summary>
		public bool ValueOnStack { get; private set; }

		public LuaException(string message) : base(message) { }

		internal LuaException(string message, bool value_on_stack) : base(message)
		{
			ValueOnStack = value_on_stack;
		}
	}

	/// <summary>
	/// A Lua state (or one of its threads). The plain names are the core API (lua_*), the L_ names the
	/// auxiliary library (luaL_*). Stack indices work as in Lua: positive from the bottom, negative from the top.
	/// </summary>
	public interface ILuaState
	{
		// ---- stack ----
		int GetTop();
		void SetTop(int index);
		void Pop(int n);
		void PushValue(int index);
		void Remove(int index);
		void Insert(int index);
		void Replace(int index);
		void Copy(int from_index, int to_index);
		int AbsIndex(int index);
		bool CheckStack(int size);
		/// <summary>Moves n values from this state's top onto another thread of the same state.</summary>
		void XMove(ILuaState to, int n);

		// ---- reading values ----
		LuaType Type(int index);
		string TypeName(LuaType type);
		bool IsNil(int index);
		bool IsNone(int index);
		bool IsNoneOrNil(int index);
		bool IsNumber(int index);
		bool IsString(int index);
		bool IsBoolean(int index);
		bool IsTable(int index);
		bool IsFunction(int index);
		bool IsThread(int index);
		bool IsUserData(int index);
		double ToNumber(int index);
		double ToNumberX(int index, out bool isnum);
		int ToInteger(int index);
		int ToIntegerX(int index, out bool isnum);
		long ToInt64(int index);
		bool ToBoolean(int index);
		/// <summary>The string or number at index as a string; null for other types.</summary>
		string ToString(int index);
		/// <summary>The C# object pushed by PushLightUserData, or null.</summary>
		object ToUserData(int index);
		ILuaState ToThread(int index);
		int RawLen(int index);
		bool RawEqual(int index1, int index2);

		// ---- pushing values ----
		void PushNil();
		void PushNumber(double n);
		void PushInteger(int n);
		void PushInt64(long n);
		void PushString(string s);
		void PushBoolean(bool b);
		void PushCSharpFunction(CSharpFunctionDelegate f);
		/// <summary>Pushes a C# object as a light userdata; ToUserData gives it back.</summary>
		void PushLightUserData(object o);
		void PushGlobalTable();

		// ---- tables and globals ----
		void GetGlobal(string name);
		void SetGlobal(string name);
		void GetTable(int index);
		void GetField(int index, string key);
		void SetTable(int index);
		void SetField(int index, string key);
		void RawGet(int index);
		void RawGetI(int index, int n);
		void RawSet(int index);
		void RawSetI(int index, int n);
		void CreateTable(int narr, int nrec);
		void NewTable();
		bool GetMetaTable(int index);
		void SetMetaTable(int index);
		bool Next(int index);
		void Concat(int n);

		// ---- calls, errors, threads ----
		void Call(int nargs, int nresults);
		ThreadStatus PCall(int nargs, int nresults, int errfunc);
		/// <summary>Raises the value on top of the stack as a Lua error (write <c>return lua.Error();</c>).</summary>
		int Error();
		ILuaState NewThread();
		/// <summary>Starts or continues this thread with nargs arguments from its own stack.</summary>
		ThreadStatus Resume(ILuaState from, int nargs);
		/// <summary>Suspends the running coroutine with nresults values (write <c>return lua.Yield(n);</c>).</summary>
		int Yield(int nresults);
		ThreadStatus Status { get; }

		// ---- auxiliary library ----
		void L_OpenLibs();
		void L_NewLibTable(NameFuncPair[] define);
		void L_NewLib(NameFuncPair[] define);
		void L_SetFuncs(NameFuncPair[] define, int nup);
		void L_RequireF(string modname, CSharpFunctionDelegate openf, bool glb);
		ThreadStatus L_LoadString(string s);
		ThreadStatus L_LoadBuffer(string s, string name);
		ThreadStatus L_LoadBytes(byte[] buffer, string name);
		ThreadStatus L_DoString(string s);
		string L_CheckString(int narg);
		double L_CheckNumber(int narg);
		int L_CheckInteger(int narg);
		long L_CheckInt64(int narg);
		void L_CheckType(int narg, LuaType t);
		void L_CheckAny(int narg);
		string L_OptString(int narg, string def);
		double L_OptNumber(int narg, double def);
		int L_OptInteger(int narg, int def);
		void L_ArgCheck(bool cond, int narg, string extramsg);
		int L_ArgError(int narg, string extramsg);
		/// <summary>Raises a Lua error with the formatted message, prefixed with the calling script's position.</summary>
		int L_Error(string fmt, params object[] args);
		void L_Where(int level);
		int L_Ref(int t);
		void L_Unref(int t, int reference);
		int L_Len(int index);
		/// <summary>Any value as a string (tostring's rules); also pushes it.</summary>
		string L_ToString(int index);
		void L_Traceback(ILuaState L1, string msg, int level);
	}
}
