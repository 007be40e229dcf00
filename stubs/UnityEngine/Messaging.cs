// Part of the Unity engine stand-in: calling script methods by name (life cycle, SendMessage, Invoke) through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messaging
    {
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>Methods of that name through the class chain, most derived first (any access level).</summary>
        private static MethodInfo[] Methods(Type type, string name)
        {
            var key = (type, name);
            if (s_Cache.TryGetValue(key, out MethodInfo[] found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    if (m.GetParameters().Length > 1) continue;
                    bool hidden = false;
                    foreach (MethodInfo seen in list)
                        if (seen.GetParameters().Length == m.GetParameters().Length && m.IsVirtual && seen.GetBaseDefinition() == m.GetBaseDefinition()) { hidden = true; break; }
                    if (!hidden) list.Add(m);
                }
            }
            found = list.ToArray();
            s_Cache[key] = found;
            return found;
        }

        private static MethodInfo NoArg(Type type, string name)
        {
            foreach (MethodInfo m in Methods(type, name))
                if (m.GetParameters().Length == 0) return m;
            return null;
        }

        private static object Invoke(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>A life-cycle message (Awake, Start, Update...): the parameterless method, if any.</summary>
        internal static object CallLife(object target, string name)
        {
            MethodInfo m = NoArg(target.GetType(), name);
            return m == null ? null : Invoke(m, target, null);
        }

        internal static bool HasMethod(object target, string name)
        {
            return Methods(target.GetType(), name).Length > 0;
        }

        /// <summary>Invoke by name: the parameterless method.</summary>
        internal static void CallByName(MonoBehaviour target, string name)
        {
            MethodInfo m = NoArg(target.GetType(), name);
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            object r = Invoke(m, target, null);
            if (r is IEnumerator e && !target.m_Destroyed && target.m_GameObject.activeInHierarchy) Coroutines.Start(target, e, name);
        }

        /// <summary>Calls the method with the argument when it takes one, else without; true when one was found.</summary>
        internal static bool CallWithArg(object target, string name, object value)
        {
            MethodInfo[] ms = Methods(target.GetType(), name);
            if (ms.Length == 0) return false;
            MethodInfo pick = null;
            foreach (MethodInfo m in ms)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null : ps[0].ParameterType.IsInstanceOfType(value))) { pick = m; break; }
            }
            if (pick == null)
                foreach (MethodInfo m in ms)
                    if (m.GetParameters().Length == 0) { pick = m; break; }
            if (pick == null)
                foreach (MethodInfo m in ms)
                    if (m.GetParameters().Length == 1 && value == null) { pick = m; break; }
            if (pick == null) return false;
            object[] args = null;
            if (pick.GetParameters().Length == 1)
            {
                Type pt = pick.GetParameters()[0].ParameterType;
                args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            object r = Invoke(pick, target, args);
            if (r is IEnumerator e && target is MonoBehaviour mb && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Coroutines.Start(mb, e, name);
            return true;
        }

        /// <summary>SendMessage: every MonoBehaviour of the object that has the method.</summary>
        internal static bool Send(GameObject go, string name, object value)
        {
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed) any |= CallWithArg(mb, name, value);
            return any;
        }

        /// <summary>StartCoroutine(string): calls the method and returns its enumerator.</summary>
        internal static IEnumerator CallForEnumerator(MonoBehaviour target, string name, object value)
        {
            foreach (MethodInfo m in Methods(target.GetType(), name))
            {
                if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) continue;
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0) return Invoke(m, target, null) as IEnumerator;
                if (ps.Length == 1) return Invoke(m, target, new[] { value }) as IEnumerator;
            }
            return null;
        }
    }
}
