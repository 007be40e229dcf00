// Stands in for the UniLua plug-in's Lua state: ILuaState handed on to KeraLua (Lua 5.4), whose native library does the real work.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using KeraLua;

namespace UniLua
{
	/// <summary>Creates Lua states.</summary>
	public static class LuaAPI
	{
		/// <summary>A new Lua state. The standard libraries are already open in it; L_OpenLibs may still be called.</summary>
		public static ILuaState NewState()
		{
			return new LuaState(LuaShared.Create(), null);
		}
	}

	/// <summary>
	/// What the main state and all its threads share: the KeraLua state, the C# functions handed to Lua (held
	/// here so the collector never frees a delegate Lua still calls) and the C# objects pushed as light userdata.
	/// </summary>
	internal sealed class LuaShared
	{
		// Light userdata values the wrapper uses as markers; objects pushed by the game get ids from 16 on.
		internal static readonly IntPtr ErrorMarker = new IntPtr(1);
		internal static readonly IntPtr YieldMarker = new IntPtr(2);

		static readonly ConditionalWeakTable<Lua, LuaShared> by_state_ = new ConditionalWeakTable<Lua, LuaShared>();

		internal Lua main_;
		internal int wrapper_ref_;
		readonly Dictionary<CSharpFunctionDelegate, LuaFunction> functions_ = new Dictionary<CSharpFunctionDelegate, LuaFunction>();
		readonly Dictionary<long, object> objects_ = new Dictionary<long, object>();
		readonly Dictionary<object, long> object_ids_ = new Dictionary<object, long>(ReferenceEqualityComparer.Instance);
		long next_object_id_ = 16;

		// C# functions run behind a small Lua function: a C# function never raises a Lua error or yields
		// itself (that would jump over .NET frames); it returns a marker and the Lua wrapper does it.
		const string WrapperChunk =
			"local err, yield, rawequal, ERR, YLD = ...\n" +
			"local function drop1(_, ...) return ... end\n" +
			"local function pass(...)\n" +
			"  local a, b = ...\n" +
			"  if rawequal(a, ERR) then err(b, 0) end\n" +
			"  if rawequal(a, YLD) then return yield(drop1(...)) end\n" +
			"  return ...\n" +
			"end\n" +
			"return function(f) return function(...) return pass(f(...)) end end\n";

		internal static LuaShared Create()
		{
			var shared = new LuaShared();
			var lua = new Lua(true);
			lua.Encoding = Encoding.UTF8;
			shared.main_ = lua;
			by_state_.Add(lua, shared);

			if (lua.LoadString(WrapperChunk, "=unilua") != LuaStatus.OK) {
				throw new InvalidOperationException("UniLua: wrapper chunk: " + lua.ToString(-1, false));
			}
			lua.GetGlobal("error");
			lua.GetGlobal("coroutine");
			lua.GetField(-1, "yield");
			lua.Remove(-2);
			lua.GetGlobal("rawequal");
			lua.PushLightUserData(ErrorMarker);
			lua.PushLightUserData(YieldMarker);
			if (lua.PCall(5, 1, 0) != LuaStatus.OK) {
				throw new InvalidOperationException("UniLua: wrapper chunk: " + lua.ToString(-1, false));
			}
			shared.wrapper_ref_ = lua.Ref(LuaRegistry.Index);
			return shared;
		}

		/// <summary>The KeraLua function behind a C# function, made once per delegate and kept.</summary>
		internal LuaFunction FunctionFor(CSharpFunctionDelegate f)
		{
			LuaFunction fn;
			if (!functions_.TryGetValue(f, out fn)) {
				fn = ptr => Invoke(ptr, f);
				functions_.Add(f, fn);
			}
			return fn;
		}

		int Invoke(IntPtr ptr, CSharpFunctionDelegate f)
		{
			Lua lua = Lua.FromIntPtr(ptr);
			var state = new LuaState(this, lua);
			try {
				int n = f(state);
				if (state.yield_count_ >= 0) {
					int count = state.yield_count_;
					lua.PushLightUserData(YieldMarker);
					lua.Insert(-(count + 1));
					return count + 1;
				}
				return n;
			} catch (LuaException e) {
				if (!e.ValueOnStack) {
					lua.PushString(e.Message);
				}
				return RaiseLater(lua);
			} catch (Exception e) {
				lua.Where(2);
				string where = lua.ToString(-1, false);
				lua.Pop(1);
				lua.PushString(where + e);
				return RaiseLater(lua);
			}
		}

		static int RaiseLater(Lua lua)
		{
			lua.PushLightUserData(ErrorMarker);
			lua.Insert(-2);
			return 2;
		}

		internal IntPtr IdOf(object o)
		{
			long id;
			if (!object_ids_.TryGetValue(o, out id)) {
				id = next_object_id_++;
				object_ids_.Add(o, id);
				objects_.Add(id, o);
			}
			return new IntPtr(id);
		}

		internal object ObjectOf(IntPtr p)
		{
			object o;
			return objects_.TryGetValue(p.ToInt64(), out o) ? o : null;
		}
	}

	/// <summary>A Lua state or thread; every call goes to KeraLua.</summary>
	public class LuaState : ILuaState
	{
		readonly LuaShared shared_;
		readonly Lua lua_;
		/// <summary>Set by Yield inside a C# function: how many values to yield when it returns.</summary>
		internal int yield_count_ = -1;

		internal LuaState(LuaShared shared, Lua lua)
		{
			shared_ = shared;
			lua_ = lua ?? shared.main_;
			lua_.Encoding = Encoding.UTF8;
		}

		/// <summary>The KeraLua state behind this one.</summary>
		public Lua KeraLuaState { get { return lua_; } }

		// ---------------- stack ----------------
		public int GetTop() { return lua_.GetTop(); }
		public void SetTop(int index) { lua_.SetTop(index); }
		public void Pop(int n) { lua_.Pop(n); }
		public void PushValue(int index) { lua_.PushCopy(index); }
		public void Remove(int index) { lua_.Remove(index); }
		public void Insert(int index) { lua_.Insert(index); }
		public void Replace(int index) { lua_.Replace(index); }
		public void Copy(int from_index, int to_index) { lua_.Copy(from_index, to_index); }
		public int AbsIndex(int index) { return lua_.AbsIndex(index); }
		public bool CheckStack(int size) { return lua_.CheckStack(size); }
		public void XMove(ILuaState to, int n) { lua_.XMove(((LuaState)to).lua_, n); }

		// ---------------- reading ----------------
		public LuaType Type(int index) { return (LuaType)(int)lua_.Type(index); }
		public string TypeName(LuaType type) { return lua_.TypeName((KeraLua.LuaType)(int)type); }
		public bool IsNil(int index) { return lua_.IsNil(index); }
		public bool IsNone(int index) { return lua_.IsNone(index); }
		public bool IsNoneOrNil(int index) { return lua_.IsNoneOrNil(index); }
		public bool IsNumber(int index) { return lua_.IsNumber(index); }
		public bool IsString(int index) { return lua_.IsString(index); }
		public bool IsBoolean(int index) { return lua_.IsBoolean(index); }
		public bool IsTable(int index) { return lua_.IsTable(index); }
		public bool IsFunction(int index) { return lua_.IsFunction(index); }
		public bool IsThread(int index) { return lua_.IsThread(index); }
		public bool IsUserData(int index) { return lua_.IsUserData(index); }

		public double ToNumber(int index)
		{
			bool isnum;
			return ToNumberX(index, out isnum);
		}

		public double ToNumberX(int index, out bool isnum)
		{
			double? d = lua_.ToNumberX(index);
			isnum = d.HasValue;
			return d ?? 0.0;
		}

		public int ToInteger(int index)
		{
			bool isnum;
			return ToIntegerX(index, out isnum);
		}

		/// <summary>Floats are cut toward zero (as the Lua 5.2 of UniLua did), not refused as Lua 5.4 does.</summary>
		public int ToIntegerX(int index, out bool isnum)
		{
			long n = ToInt64X(index, out isnum);
			return (int)n;
		}

		public long ToInt64(int index)
		{
			bool isnum;
			return ToInt64X(index, out isnum);
		}

		long ToInt64X(int index, out bool isnum)
		{
			long? i = lua_.ToIntegerX(index);
			if (i.HasValue) {
				isnum = true;
				return i.Value;
			}
			double? d = lua_.ToNumberX(index);
			isnum = d.HasValue;
			return d.HasValue ? (long)Math.Truncate(d.Value) : 0;
		}

		public bool ToBoolean(int index) { return lua_.ToBoolean(index); }
		public string ToString(int index) { return lua_.ToString(index, false); }

		public object ToUserData(int index)
		{
			if (!lua_.IsLightUserData(index)) return null;
			return shared_.ObjectOf(lua_.ToUserData(index));
		}

		public ILuaState ToThread(int index)
		{
			Lua thread = lua_.ToThread(index);
			return thread == null ? null : new LuaState(shared_, thread);
		}

		public int RawLen(int index) { return lua_.RawLen(index); }
		public bool RawEqual(int index1, int index2) { return lua_.RawEqual(index1, index2); }

		// ---------------- pushing ----------------
		public void PushNil() { lua_.PushNil(); }

		/// <summary>A whole number goes in as a Lua integer, so scripts print "3" rather than "3.0" as under Lua 5.2.</summary>
		public void PushNumber(double n)
		{
			if (Math.Floor(n) == n && Math.Abs(n) < 9007199254740992.0) {
				lua_.PushInteger((long)n);
			} else {
				lua_.PushNumber(n);
			}
		}

		public void PushInteger(int n) { lua_.PushInteger(n); }
		public void PushInt64(long n) { lua_.PushInteger(n); }

		public void PushString(string s)
		{
			if (s == null) lua_.PushNil(); else lua_.PushString(s);
		}

		public void PushBoolean(bool b) { lua_.PushBoolean(b); }

		public void PushCSharpFunction(CSharpFunctionDelegate f)
		{
			PushWrapped(f, 0);
		}

		/// <summary>Pushes f as a Lua function: the KeraLua C function (closing over nup values) inside the Lua wrapper.</summary>
		void PushWrapped(CSharpFunctionDelegate f, int nup)
		{
			if (f == null) throw new ArgumentNullException("f");
			lua_.PushCClosure(shared_.FunctionFor(f), nup);
			lua_.RawGetInteger(LuaRegistry.Index, shared_.wrapper_ref_);
			lua_.Insert(-2);
			lua_.Call(1, 1);
		}

		public void PushLightUserData(object o)
		{
			if (o == null) lua_.PushNil();
			else lua_.PushLightUserData(shared_.IdOf(o));
		}

		public void PushGlobalTable() { lua_.PushGlobalTable(); }

		// ---------------- tables and globals ----------------
		public void GetGlobal(string name) { lua_.GetGlobal(name); }
		public void SetGlobal(string name) { lua_.SetGlobal(name); }

		public void GetTable(int index)
		{
			CheckIndexable(index, "index");
			lua_.GetTable(index);
		}

		public void GetField(int index, string key)
		{
			CheckIndexable(index, "index");
			lua_.GetField(index, key);
		}

		public void SetTable(int index)
		{
			CheckIndexable(index, "index");
			lua_.SetTable(index);
		}

		public void SetField(int index, string key)
		{
			CheckIndexable(index, "index");
			lua_.SetField(index, key);
		}

		public void RawGet(int index) { lua_.RawGet(index); }
		public void RawGetI(int index, int n) { lua_.RawGetInteger(index, n); }
		public void RawSet(int index) { lua_.RawSet(index); }
		public void RawSetI(int index, int n) { lua_.RawSetInteger(index, n); }
		public void CreateTable(int narr, int nrec) { lua_.CreateTable(narr, nrec); }
		public void NewTable() { lua_.NewTable(); }
		public bool GetMetaTable(int index) { return lua_.GetMetaTable(index); }
		public void SetMetaTable(int index) { lua_.SetMetaTable(index); }
		public bool Next(int index) { return lua_.Next(index); }
		public void Concat(int n) { lua_.Concat(n); }

		/// <summary>
		/// Indexing a nil or another value without a metatable would raise a Lua error outside any protected
		/// call (which ends the process), so it is refused here as a LuaException.
		/// </summary>
		void CheckIndexable(int index, string what)
		{
			if (index == LuaConstants.LUA_REGISTRYINDEX) return;
			KeraLua.LuaType t = lua_.Type(index);
			if (t == KeraLua.LuaType.Table || t == KeraLua.LuaType.String || t == KeraLua.LuaType.UserData) return;
			if (lua_.GetMetaTable(index)) {
				lua_.Pop(1);
				return;
			}
			throw new LuaException("attempt to " + what + " a " + lua_.TypeName(t) + " value");
		}

		// ---------------- calls, errors, threads ----------------

		/// <summary>Runs the function like lua_call; an error comes back as a LuaException (a Lua error when inside a C# function).</summary>
		public void Call(int nargs, int nresults)
		{
			LuaStatus status = lua_.PCall(nargs, nresults, 0);
			if (status != LuaStatus.OK) {
				string message = lua_.ToString(-1, false) ?? ("(error object is a " + lua_.TypeName(-1) + " value)");
				lua_.Pop(1);
				throw new LuaException(message);
			}
		}

		public ThreadStatus PCall(int nargs, int nresults, int errfunc)
		{
			return (ThreadStatus)(int)lua_.PCall(nargs, nresults, errfunc);
		}

		public int Error()
		{
			throw new LuaException(lua_.ToString(-1, false) ?? "(error object is not a string)", true);
		}

		public ILuaState NewThread()
		{
			return new LuaState(shared_, lua_.NewThread());
		}

		public ThreadStatus Resume(ILuaState from, int nargs)
		{
			int nresults;
			Lua from_lua = from == null ? null : ((LuaState)from).lua_;
			return (ThreadStatus)(int)lua_.Resume(from_lua, nargs, out nresults);
		}

		public int Yield(int nresults)
		{
			yield_count_ = nresults;
			return nresults;
		}

		public ThreadStatus Status { get { return (ThreadStatus)(int)lua_.Status; } }

		// ---------------- auxiliary library ----------------
		public void L_OpenLibs() { lua_.OpenLibs(); }

		public void L_NewLibTable(NameFuncPair[] define)
		{
			lua_.CreateTable(0, define == null ? 0 : define.Length);
		}

		public void L_NewLib(NameFuncPair[] define)
		{
			L_NewLibTable(define);
			L_SetFuncs(define, 0);
		}

		/// <summary>Sets each function into the table below the nup upvalues on top, each closing over copies of them; pops the upvalues.</summary>
		public void L_SetFuncs(NameFuncPair[] define, int nup)
		{
			if (define != null) {
				foreach (var pair in define) {
					for (int i = 0; i < nup; i++) {
						lua_.PushCopy(-nup);
					}
					if (pair.Func == null) {
						lua_.Pop(nup);
						lua_.PushBoolean(false);
					} else {
						PushWrapped(pair.Func, nup);
					}
					lua_.SetField(-(nup + 2), pair.Name);
				}
			}
			lua_.Pop(nup);
		}

		/// <summary>As luaL_requiref: opens the module once (package.loaded keeps it), leaves it on the stack, and sets the global if glb.</summary>
		public void L_RequireF(string modname, CSharpFunctionDelegate openf, bool glb)
		{
			lua_.GetSubTable(LuaConstants.LUA_REGISTRYINDEX, "_LOADED");
			lua_.GetField(-1, modname);
			if (!lua_.ToBoolean(-1)) {
				lua_.Pop(1);
				PushCSharpFunction(openf);
				lua_.PushString(modname);
				Call(1, 1);
				lua_.PushCopy(-1);
				lua_.SetField(-3, modname);
			}
			lua_.Remove(-2);
			if (glb) {
				lua_.PushCopy(-1);
				lua_.SetGlobal(modname);
			}
		}

		public ThreadStatus L_LoadString(string s)
		{
			return L_LoadBuffer(s, s);
		}

		/// <summary>Loads a chunk (a leading byte-order mark is skipped) and pushes it as a function, or the error message.</summary>
		public ThreadStatus L_LoadBuffer(string s, string name)
		{
			if (s == null) s = string.Empty;
			if (s.Length > 0 && s[0] == '\uFEFF') s = s.Substring(1);
			return (ThreadStatus)(int)lua_.LoadBuffer(Encoding.UTF8.GetBytes(s), ChunkName(name, s));
		}

		public ThreadStatus L_LoadBytes(byte[] buffer, string name)
		{
			int start = 0;
			if (buffer.Length >= 3 && buffer[0] == 0xEF && buffer[1] == 0xBB && buffer[2] == 0xBF) start = 3;
			byte[] body = start == 0 ? buffer : buffer.AsSpan(start).ToArray();
			return (ThreadStatus)(int)lua_.LoadBuffer(body, name ?? "?");
		}

		static string ChunkName(string name, string s)
		{
			if (name == null || ReferenceEquals(name, s)) {
				// Like Lua: a chunk named by its own text shows as [string "first line..."].
				string first = s.Split('\n')[0];
				if (first.Length > 40) first = first.Substring(0, 40) + "...";
				return first;
			}
			return name;
		}

		public ThreadStatus L_DoString(string s)
		{
			ThreadStatus status = L_LoadString(s);
			if (status != ThreadStatus.LUA_OK) return status;
			return PCall(0, LuaConstants.LUA_MULTRET, 0);
		}

		public string L_CheckString(int narg)
		{
			string s = lua_.ToString(narg, false);
			if (s == null) TagError(narg, LuaType.LUA_TSTRING);
			return s;
		}

		public double L_CheckNumber(int narg)
		{
			bool isnum;
			double d = ToNumberX(narg, out isnum);
			if (!isnum) TagError(narg, LuaType.LUA_TNUMBER);
			return d;
		}

		public int L_CheckInteger(int narg)
		{
			bool isnum;
			int n = ToIntegerX(narg, out isnum);
			if (!isnum) TagError(narg, LuaType.LUA_TNUMBER);
			return n;
		}

		public long L_CheckInt64(int narg)
		{
			bool isnum;
			long n = ToInt64X(narg, out isnum);
			if (!isnum) TagError(narg, LuaType.LUA_TNUMBER);
			return n;
		}

		public void L_CheckType(int narg, LuaType t)
		{
			if (Type(narg) != t) TagError(narg, t);
		}

		public void L_CheckAny(int narg)
		{
			if (lua_.IsNone(narg)) L_ArgError(narg, "value expected");
		}

		public string L_OptString(int narg, string def)
		{
			return lua_.IsNoneOrNil(narg) ? def : L_CheckString(narg);
		}

		public double L_OptNumber(int narg, double def)
		{
			return lua_.IsNoneOrNil(narg) ? def : L_CheckNumber(narg);
		}

		public int L_OptInteger(int narg, int def)
		{
			return lua_.IsNoneOrNil(narg) ? def : L_CheckInteger(narg);
		}

		public void L_ArgCheck(bool cond, int narg, string extramsg)
		{
			if (!cond) L_ArgError(narg, extramsg);
		}

		void TagError(int narg, LuaType t)
		{
			string got = lua_.IsNone(narg) ? "no value" : lua_.TypeName(narg);
			L_ArgError(narg, TypeName(t) + " expected, got " + got);
		}

		/// <summary>Raises "bad argument #n to 'name' (extramsg)" with the script's position.</summary>
		public int L_ArgError(int narg, string extramsg)
		{
			string name = CalledName();
			string text = "bad argument #" + narg + (name != null ? " to '" + name + "'" : "") + " (" + extramsg + ")";
			return L_Error("{0}", text);
		}

		/// <summary>The name the script called the running C# function by (its wrapper is level 1).</summary>
		string CalledName()
		{
			var ar = new LuaDebug();
			if (lua_.GetStack(1, ref ar) == 0) return null;
			if (!lua_.GetInfo("n", ref ar)) return null;
			return string.IsNullOrEmpty(ar.Name) ? null : ar.Name;
		}

		public int L_Error(string fmt, params object[] args)
		{
			string message = args == null || args.Length == 0 ? fmt : string.Format(fmt, args);
			// Level 0 is the C# function, 1 its Lua wrapper, 2 the script that called it.
			lua_.Where(2);
			string where = lua_.ToString(-1, false) ?? string.Empty;
			lua_.Pop(1);
			throw new LuaException(where + message);
		}

		public void L_Where(int level) { lua_.Where(level); }

		public int L_Ref(int t)
		{
			return lua_.Ref((LuaRegistry)t);
		}

		public void L_Unref(int t, int reference)
		{
			lua_.Unref((LuaRegistry)t, reference);
		}

		public int L_Len(int index) { return (int)lua_.Length(index); }

		public string L_ToString(int index)
		{
			string s = lua_.ToString(index, true);
			lua_.PushString(s ?? string.Empty);
			return s;
		}

		public void L_Traceback(ILuaState L1, string msg, int level)
		{
			lua_.Traceback(((LuaState)L1).lua_, msg, level);
		}
	}
}
