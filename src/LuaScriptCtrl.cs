using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the components that run Lua scripts: runs the coroutines a script's C# library functions
/// start (waits, animations) and calls back when each one ends. One coroutine at a time is the
/// script's current one; others may run beside it.
/// </summary>
public class LuaScriptCtrl : MonoBehaviour
{
	Coroutine current_coroutine_ = null;
	IEnumerator current_routine_ = null;
	readonly List<IEnumerator> parallel_routines_ = new List<IEnumerator>();

	/// <summary>True while the current Lua coroutine runs.</summary>
	public bool is_lua_coroutine { get { return current_routine_ != null; } }

	/// <summary>True while any coroutine started through SetLuaCoroutine runs.</summary>
	public bool is_any_lua_coroutine { get { return current_routine_ != null || parallel_routines_.Count > 0; } }

	/// <summary>
	/// Runs in_routine and then in_callback. Unless is_parallel, the routine becomes the current one:
	/// a current routine still running is stopped first (its callback is not called).
	/// </summary>
	public void SetLuaCoroutine(IEnumerator in_routine, Action in_callback, bool is_parallel = false)
	{
		if (in_routine == null)
		{
			return;
		}
		if (is_parallel)
		{
			parallel_routines_.Add(in_routine);
			StartCoroutine(RunParallel(in_routine, in_callback));
			return;
		}
		StopLuaCoroutine();
		current_routine_ = in_routine;
		current_coroutine_ = StartCoroutine(RunCurrent(in_routine, in_callback));
	}

	/// <summary>Stops the current Lua coroutine without calling its callback.</summary>
	public void StopLuaCoroutine()
	{
		if (current_coroutine_ != null)
		{
			StopCoroutine(current_coroutine_);
		}
		current_coroutine_ = null;
		current_routine_ = null;
	}

	/// <summary>Stops every Lua coroutine, current and parallel, without callbacks.</summary>
	public void StopAllLuaCoroutines()
	{
		StopLuaCoroutine();
		parallel_routines_.Clear();
	}

	IEnumerator RunCurrent(IEnumerator in_routine, Action in_callback)
	{
		// Stepped here rather than started on its own, so stopping this coroutine stops the routine.
		while (in_routine.MoveNext())
		{
			yield return in_routine.Current;
		}
		if (current_routine_ == in_routine)
		{
			current_routine_ = null;
			current_coroutine_ = null;
			if (in_callback != null)
			{
				in_callback();
			}
		}
	}

	IEnumerator RunParallel(IEnumerator in_routine, Action in_callback)
	{
		while (true)
		{
			// Dropped by StopAllLuaCoroutines: stop quietly.
			if (!parallel_routines_.Contains(in_routine))
			{
				yield break;
			}
			if (!in_routine.MoveNext())
			{
				break;
			}
			yield return in_routine.Current;
		}
		parallel_routines_.Remove(in_routine);
		if (in_callback != null)
		{
			in_callback();
		}
	}
}
