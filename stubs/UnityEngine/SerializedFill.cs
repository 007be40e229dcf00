// Part of the Unity engine stand-in: serialized references in place of scenes and prefabs, and the serialized-field rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A scene or prefab would have filled a script's serialized fields. The stand-in fills each such field left null
    /// (public or [SerializeField], not [NonSerialized]): a component class, GameObject or ScriptableObject class (not
    /// [HideInInspector]) gets a blank object, a child GameObject named after the field (carrying a new component of
    /// the field's type) or a new ScriptableObject, at most <see cref="MaxDepth"/> levels deep (a type that refers back
    /// to itself stops there); arrays and lists become empty; a plain [Serializable] class gets a new instance, as
    /// Unity's loader makes one. Once per object, before Awake.
    /// </summary>
    internal static class SerializedFill
    {
        internal const int MaxDepth = 3;
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static int s_Depth;
        private static readonly Dictionary<Type, FillField[]> s_FillFields = new Dictionary<Type, FillField[]>();
        private static readonly Dictionary<Type, FieldInfo[]> s_SerializedFields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Assembly s_Engine = typeof(Object).Assembly;

        /// <summary>Serialized fields of a script type declared outside the engine: public or [SerializeField], not static, readonly or [NonSerialized].</summary>
        internal static FieldInfo[] SerializedFields(Type type)
        {
            if (s_SerializedFields.TryGetValue(type, out FieldInfo[] r)) return r;
            List<FieldInfo> list = new List<FieldInfo>();
            List<Type> chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                if (t.Assembly != s_Engine) chain.Insert(0, t);
            foreach (Type t in chain)
            {
                foreach (FieldInfo f in t.GetFields(Flags))
                {
                    if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (!IsSerializableType(f.FieldType)) continue;
                    list.Add(f);
                }
            }
            r = list.ToArray();
            s_SerializedFields[type] = r;
            return r;
        }

        internal static bool IsSerializableType(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t.IsByRef) return false;
            if (t.IsArray)
            {
                Type e = t.GetElementType();
                return t.GetArrayRank() == 1 && !e.IsArray && ListElement(e) == null && IsSerializableType(e);
            }
            Type le = ListElement(t);
            if (le != null) return !le.IsArray && ListElement(le) == null && IsSerializableType(le);
            if (t.IsInterface || t.IsAbstract) return false;
            if (t.IsGenericTypeDefinition) return false;
            if (t.Assembly == typeof(object).Assembly) return false;
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        internal static Type ListElement(Type t)
        {
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        private static bool IsFillable(Type t)
        {
            if (t.IsAbstract || t.IsInterface || t.ContainsGenericParameters) return false;
            if (t == typeof(GameObject)) return true;
            if (typeof(Component).IsAssignableFrom(t))
                return t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
            if (typeof(ScriptableObject).IsAssignableFrom(t)) return t != typeof(ScriptableObject);
            return false;
        }

        private enum FillKind { Reference, Collection, Plain }

        private struct FillField
        {
            public FieldInfo field;
            public FillKind kind;
        }

        /// <summary>Whether the type is a plain [Serializable] class that Unity's loader would create for a field.</summary>
        private static bool IsPlainSerializable(Type t)
        {
            return t.IsClass && !t.IsAbstract && t != typeof(string) && !t.IsArray && ListElement(t) == null
                && !typeof(Object).IsAssignableFrom(t) && IsSerializableType(t);
        }

        private static FillField[] FillFields(Type type)
        {
            if (s_FillFields.TryGetValue(type, out FillField[] r)) return r;
            List<FillField> list = new List<FillField>();
            foreach (FieldInfo f in SerializedFields(type))
            {
                Type ft = f.FieldType;
                if (ft.IsArray || ListElement(ft) != null) list.Add(new FillField { field = f, kind = FillKind.Collection });
                else if (IsFillable(ft))
                {
                    if (f.GetCustomAttribute<HideInInspector>() == null) list.Add(new FillField { field = f, kind = FillKind.Reference });
                }
                else if (IsPlainSerializable(ft)) list.Add(new FillField { field = f, kind = FillKind.Plain });
            }
            r = list.ToArray();
            s_FillFields[type] = r;
            return r;
        }

        /// <summary>How many scene or prefab builds are running: only objects made by them are filled. A script
        /// added or created by the game's own code at run time keeps its fields as its class sets them, as in Unity.</summary>
        internal static int s_Building;

        /// <summary>Runs a scene or prefab build, in which the objects made are filled.</summary>
        internal static void Build(Action build)
        {
            s_Building++;
            try { build(); }
            finally { s_Building--; }
        }

        internal static void Fill(Component c)
        {
            if (c.m_Filled) return;
            c.m_Filled = true;
            if (s_Building == 0 || c.GetType().Assembly == s_Engine) return;
            FillFieldsOf(c, c.m_GameObject, 0);
        }

        internal static void Fill(ScriptableObject so)
        {
            if (so.m_Filled) return;
            so.m_Filled = true;
            if (s_Building == 0 || so.GetType().Assembly == s_Engine) return;
            FillFieldsOf(so, null, 0);
        }

        /// <summary>Fills the null serialized fields of a script, or (plainDepth &gt; 0) of a plain [Serializable]
        /// object inside it: references (components levels deep at most), empty arrays and lists, new plain objects
        /// (whose own fields are filled in turn, 7 levels at most, as Unity's loader does).</summary>
        private static void FillFieldsOf(object target, GameObject owner, int plainDepth)
        {
            FillField[] fields = FillFields(target.GetType());
            if (fields.Length == 0) return;
            bool references = s_Depth < MaxDepth;
            if (plainDepth == 0) s_Depth++;
            try
            {
                foreach (FillField ff in fields)
                {
                    FieldInfo f = ff.field;
                    object current = f.GetValue(target);
                    Type ft = f.FieldType;
                    switch (ff.kind)
                    {
                        case FillKind.Collection:
                            if (current == null)
                                f.SetValue(target, ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : Activator.CreateInstance(ft));
                            break;
                        case FillKind.Plain:
                            if (current == null)
                            {
                                try { current = Activator.CreateInstance(ft, true); }
                                catch (Exception) { current = null; }
                                if (current != null) f.SetValue(target, current);
                            }
                            if (current != null && plainDepth < 7) FillFieldsOf(current, owner, plainDepth + 1);
                            break;
                        default:
                            if (current != null || !references) break;
                            object value;
                            if (typeof(ScriptableObject).IsAssignableFrom(ft)) value = Engine.CreateScriptableObject(ft);
                            else
                            {
                                GameObject child = MakeChild(owner, f.Name);
                                if (ft == typeof(GameObject)) value = child;
                                else if (ft == typeof(Transform)) value = child.transform;
                                else value = Engine.AddComponent(child, ft);
                            }
                            if (value != null) f.SetValue(target, value);
                            break;
                    }
                }
            }
            finally
            {
                if (plainDepth == 0) s_Depth--;
            }
        }

        private static GameObject MakeChild(GameObject owner, string fieldName)
        {
            GameObject child = new GameObject(fieldName, true);
            if (owner != null)
            {
                child.transform.SetParent(owner.transform, false);
            }
            return child;
        }
    }

    /// <summary>Instantiate: clones a hierarchy with its components' serialized values, references remapped to the clones.</summary>
    internal sealed class Cloner
    {
        private readonly Dictionary<Object, Object> m_Map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        private readonly List<KeyValuePair<Component, Component>> m_Pairs = new List<KeyValuePair<Component, Component>>();
        private static readonly Assembly s_Engine = typeof(Object).Assembly;
        private const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            if (srcGo == null && original is Component comp) srcGo = comp.gameObject;
            if (srcGo != null)
            {
                Cloner cl = new Cloner();
                GameObject root = cl.CloneTree(srcGo);
                root.name = srcGo.name + "(Clone)";
                cl.CopyAll();
                Transform rt = root.m_Transform, st = srcGo.m_Transform;
                if (pos.HasValue)
                {
                    if (parent != null) rt.SetParent(parent, false);
                    rt.position = pos.Value;
                    rt.rotation = rot ?? Quaternion.identity;
                }
                else if (parent != null)
                {
                    if (worldSpace)
                    {
                        rt.m_LocalPosition = st.position;
                        rt.m_LocalRotation = st.rotation;
                        rt.m_LocalScale = st.lossyScale;
                        rt.SetParent(parent, true);
                    }
                    else rt.SetParent(parent, false);
                }
                else
                {
                    rt.m_LocalPosition = st.position;
                    rt.m_LocalRotation = st.rotation;
                    rt.m_LocalScale = st.lossyScale;
                }
                if (root.m_IsAsset && (parent == null || !parent.m_GameObject.m_IsAsset))
                {
                    Engine.SetAssetFlag(root, false);
                    if (root.activeInHierarchy) Engine.ActivationChanged(root, true);
                }
                return cl.m_Map[original];
            }
            if (original is ScriptableObject so)
            {
                ScriptableObject copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                copy.m_Filled = true;
                new Cloner().CopyFields(so, copy, so.GetType());
                copy.name = so.name + "(Clone)";
                Engine.s_ScriptableObjects.Add(copy);
                Messaging.CallLife(copy, "Awake");
                Messaging.CallLife(copy, "OnEnable");
                return copy;
            }
            Object clone = original.CloneAsset();
            clone.name = original.name + "(Clone)";
            return clone;
        }

        private GameObject CloneTree(GameObject src)
        {
            GameObject g = new GameObject(src.name, true);
            g.tag = src.tag;
            g.layer = src.layer;
            g.m_ActiveSelf = src.m_ActiveSelf;
            m_Map[src] = g;
            m_Map[src.m_Transform] = g.m_Transform;
            m_Pairs.Add(new KeyValuePair<Component, Component>(src.m_Transform, g.m_Transform));
            foreach (Component c in src.m_Components)
            {
                if (c.m_Destroyed || c is Transform) continue;
                Component n = Engine.CreateRaw(g, c.GetType());
                if (n == null) continue;
                n.m_Filled = true;
                m_Map[c] = n;
                m_Pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in src.m_Transform.m_Children)
            {
                if (child.m_Destroyed || child.m_GameObject.m_Destroyed) continue;
                GameObject cc = CloneTree(child.m_GameObject);
                cc.m_Transform.m_Parent = g.m_Transform;
                g.m_Transform.m_Children.Add(cc.m_Transform);
            }
            return g;
        }

        private void CopyAll()
        {
            foreach (var p in m_Pairs) CopyComponent(p.Key, p.Value);
        }

        private void CopyComponent(Component src, Component dst)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                if (t == typeof(MonoBehaviour)) continue;
                if (t == typeof(Behaviour)) { ((Behaviour)dst).m_Enabled = ((Behaviour)src).m_Enabled; continue; }
                if (t == typeof(Transform))
                {
                    Transform s = (Transform)src, d = (Transform)dst;
                    d.m_LocalPosition = s.m_LocalPosition;
                    d.m_LocalRotation = s.m_LocalRotation;
                    d.m_LocalScale = s.m_LocalScale;
                    continue;
                }
                if (t.Assembly == s_Engine)
                {
                    foreach (FieldInfo f in t.GetFields(Flags))
                    {
                        if (f.IsStatic || f.IsInitOnly || f.IsLiteral) continue;
                        // Every instance field of an engine component is copied here, whether or
                        // not Unity would serialize it. Unity's Instantiate copies only serialized
                        // state.
                        f.SetValue(dst, CopyBuiltinValue(f.GetValue(src)));
                    }
                }
            }
            if (src.GetType().Assembly != s_Engine) CopyFields(src, dst, src.GetType());
        }

        internal void CopyFields(object src, object dst, Type type)
        {
            foreach (FieldInfo f in SerializedFill.SerializedFields(type))
                f.SetValue(dst, CopyValue(f.GetValue(src), 0));
        }

        internal Object Remap(Object o)
        {
            return o != null && m_Map.TryGetValue(o, out Object n) ? n : o;
        }

        private object CopyBuiltinValue(object v)
        {
            if (v is Object o) return Remap(o);
            if (v is IList list && v.GetType().IsGenericType && !v.GetType().IsArray)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) n.Add(e is Object eo ? Remap(eo) : e);
                return n;
            }
            if (v is Array arr)
            {
                Array n = (Array)arr.Clone();
                for (int i = 0; i < n.Length; i++) if (n.GetValue(i) is Object eo) n.SetValue(Remap(eo), i);
                return n;
            }
            if (v is AnimationCurve curve) return new AnimationCurve(curve.keys);
            return v;
        }

        private object CopyValue(object v, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return Remap(o);
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is AnimationCurve curve) return new AnimationCurve(curve.keys);
            if (v is GUIStyle style) return new GUIStyle(style);
            if (depth > 10) return null;
            if (t.IsArray)
            {
                // Arrays of engine types (Transform[], GameObject[]...) too: their elements are remapped.
                Array a = (Array)v;
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), depth + 1), i);
                return n;
            }
            // An engine-defined class value other than AnimationCurve or GUIStyle goes to the
            // clone as the same reference. Unity's serialized copy gives the clone its own
            // instance.
            if (t.Assembly == s_Engine) return v;
            if (SerializedFill.ListElement(t) != null)
            {
                IList l = (IList)v;
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in l) n.Add(CopyValue(e, depth + 1));
                return n;
            }
            if (!SerializedFill.IsSerializableType(t)) return v;
            object copy;
            try
            {
                copy = Activator.CreateInstance(t, true);
            }
            catch (Exception)
            {
                copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
            }
            foreach (FieldInfo f in SerializedFill.SerializedFields(t))
                f.SetValue(copy, CopyValue(f.GetValue(v), depth + 1));
            return copy;
        }
    }
}
