/*
 * Collects consecutive Lua call arguments, starting at a given stack index, into a joined string
 * or a typed list. Each reader stops at the first missing or nil argument, so a nil in the middle
 * drops everything after it.
 */
using System.Collections.Generic;
using System.Text;
using UniLua;

/// <summary>
/// Luaとやりとりする処理で使いまわせそうな処理を集めます.
/// </summary>
public class LuaUtility
{
	/// <summary>
	/// 渡されたパラメーターを指定された文字列で結合して返します.
	/// </summary>
	/// <param name="insert">文字列間に挿入する文字列.空文字ならば挿入無し.</param>
	public static string ParamsToConcatString(UniLua.ILuaState lua, int start_index, string insert)
	{
		bool is_insert = !string.IsNullOrEmpty(insert);

		// The first argument is required; L_CheckString raises a Lua argument error if it cannot
		// be read as a string.
		var builder = new StringBuilder(lua.L_CheckString(start_index));
		for (int i = start_index + 1; !lua.IsNoneOrNil(i); i++) {
			if (is_insert) {
				builder.Append(insert);
			}
			// With arguments "a", "b", "c" and insert ",", the result is "a,b,c".
			builder.Append(lua.L_CheckString(i));
		}
		return builder.ToString();
	}

	public static List<string> ParamsToStringList(UniLua.ILuaState lua, int start_index)
	{
		return ParamsToList(lua, start_index, (iLua, index) => iLua.L_CheckString(index));
	}

	public static List<double> ParamsToDoubleList(UniLua.ILuaState lua, int start_index)
	{
		return ParamsToList(lua, start_index, (iLua, index) => iLua.L_CheckNumber(index));
	}

	public static List<int> ParamsToIntList(UniLua.ILuaState lua, int start_index)
	{
		return ParamsToList(lua, start_index, (iLua, index) => iLua.L_CheckInteger(index));
	}

	private static List<T> ParamsToList<T>(ILuaState lua, int start_index, System.Func<ILuaState, int, T> param_getter)
	{
		var params_list = new List<T>();
		// Unlike ParamsToConcatString, an absent first argument gives an empty list rather than an
		// error.
		for (int i = start_index; !lua.IsNoneOrNil(i); i++) {
			params_list.Add(param_getter(lua, i));
		}
		return params_list;
	}
}
