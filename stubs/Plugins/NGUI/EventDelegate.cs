// Part of the NGUI replacement (stand-in for the NGUI plug-in): callbacks kept in lists (button clicks, tween ends).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A callback: a delegate, or a method name on a target behaviour. Lists of them are run by Execute.</summary>
public class EventDelegate
{
	public delegate void Callback();

	MonoBehaviour mTarget;
	string mMethodName;
	Callback mCachedCallback;

	/// <summary>Removed from its list after it ran once.</summary>
	public bool oneShot = false;

	public EventDelegate() { }

	public EventDelegate(Callback call) { Set(call); }

	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	/// <summary>Behaviour the named method is called on.</summary>
	public MonoBehaviour target { get { return mTarget; } set { mTarget = value; mCachedCallback = null; } }

	/// <summary>Name of the method called on the target.</summary>
	public string methodName { get { return mMethodName; } set { mMethodName = value; mCachedCallback = null; } }

	/// <summary>True when there is something to call.</summary>
	public bool isValid
	{
		get { return mCachedCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); }
	}

	/// <summary>True when valid and, for a method on a behaviour, the behaviour is enabled.</summary>
	public bool isEnabled
	{
		get
		{
			if (!isValid) return false;
			if (mCachedCallback != null)
			{
				MonoBehaviour mb = mCachedCallback.Target as MonoBehaviour;
				return mb == null || mb.enabled;
			}
			return mTarget.enabled;
		}
	}

	/// <summary>Calls this delegate.</summary>
	public void Set(Callback call)
	{
		mCachedCallback = call;
		if (call != null)
		{
			mTarget = call.Target as MonoBehaviour;
			mMethodName = call.Method.Name;
		}
		else
		{
			mTarget = null;
			mMethodName = null;
		}
	}

	/// <summary>Calls the named method without parameters on the target.</summary>
	public void Set(MonoBehaviour target, string methodName)
	{
		mCachedCallback = null;
		mTarget = target;
		mMethodName = methodName;
	}

	/// <summary>Runs the callback; false if there was nothing to run.</summary>
	public bool Execute()
	{
		if (mCachedCallback != null)
		{
			mCachedCallback();
			return true;
		}
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		MethodInfo mi = null;
		for (System.Type t = mTarget.GetType(); t != null && mi == null; t = t.BaseType)
			mi = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null);
		if (mi == null)
		{
			Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName + "()");
			return false;
		}
		mi.Invoke(mTarget, null);
		return true;
	}

	/// <summary>Empties the delegate.</summary>
	public void Clear()
	{
		mTarget = null;
		mMethodName = null;
		mCachedCallback = null;
	}

	bool Matches(Callback call)
	{
		if (call == null) return false;
		if (mCachedCallback != null) return mCachedCallback.Equals(call);
		return mTarget == (call.Target as MonoBehaviour) && mMethodName == call.Method.Name;
	}

	public override string ToString()
	{
		if (mTarget != null) return mTarget.GetType().Name + "/" + mMethodName;
		return mMethodName ?? "[delegate]";
	}

	/// <summary>Runs every enabled delegate of the list in order; one-shot ones are removed after running.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { ++i; continue; }
			if (del.isEnabled) del.Execute();
			// The callback may have changed the list.
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del.oneShot) list.RemoveAt(i);
			else ++i;
		}
	}

	/// <summary>True if the list holds a delegate that can run.</summary>
	public static bool IsValid(List<EventDelegate> list)
	{
		if (list == null) return false;
		foreach (EventDelegate del in list) if (del != null && del.isValid) return true;
		return false;
	}

	/// <summary>Makes the callback the list's only delegate.</summary>
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return null;
		EventDelegate del = new EventDelegate(callback);
		list.Clear();
		list.Add(del);
		return del;
	}

	/// <summary>Makes the delegate the list's only one.</summary>
	public static void Set(List<EventDelegate> list, EventDelegate del)
	{
		if (list == null) return;
		list.Clear();
		list.Add(del);
	}

	/// <summary>Adds the callback unless the list already has it.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		return Add(list, callback, false);
	}

	/// <summary>Adds the callback unless the list already has it; a one-shot one runs once.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		foreach (EventDelegate d in list)
			if (d != null && d.Matches(callback)) return d;
		EventDelegate del = new EventDelegate(callback);
		del.oneShot = oneShot;
		list.Add(del);
		return del;
	}

	/// <summary>Adds a copy of the delegate unless the list already has an equal one.</summary>
	public static void Add(List<EventDelegate> list, EventDelegate ev)
	{
		Add(list, ev, ev != null && ev.oneShot);
	}

	/// <summary>Adds a copy of the delegate, one-shot as asked, unless the list already has an equal one.</summary>
	public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
	{
		if (list == null || ev == null) return;
		foreach (EventDelegate d in list)
			if (d != null && d.mCachedCallback == ev.mCachedCallback && d.mTarget == ev.mTarget && d.mMethodName == ev.mMethodName) return;
		EventDelegate copy = new EventDelegate();
		copy.mTarget = ev.mTarget;
		copy.mMethodName = ev.mMethodName;
		copy.mCachedCallback = ev.mCachedCallback;
		copy.oneShot = oneShot;
		list.Add(copy);
	}

	/// <summary>Removes the callback; false if the list did not have it.</summary>
	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i] != null && list[i].Matches(callback))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}

	/// <summary>Removes the delegate (or an equal one); false if the list did not have it.</summary>
	public static bool Remove(List<EventDelegate> list, EventDelegate ev)
	{
		if (list == null || ev == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate d = list[i];
			if (d == ev || (d != null && d.mCachedCallback == ev.mCachedCallback && d.mTarget == ev.mTarget && d.mMethodName == ev.mMethodName))
			{
				list.RemoveAt(i);
				return true;
			}
		}
		return false;
	}
}
