// Part of the Unity engine stand-in: GameObject (components, activation, Find, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        /// <summary>True for templates outside the scene (prefabs from Resources, clones under construction).</summary>
        internal bool m_IsAsset;
        internal bool m_DontDestroyOnLoad;
        private string m_Tag = "Untagged";
        private int m_Layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, false) { }

        public GameObject(string name, params Type[] components) : this(name, false)
        {
            if (components != null)
                foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asAsset)
        {
            this.name = name;
            m_IsAsset = asAsset;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.RegisterGameObject(this);
        }

        public GameObject gameObject { get { return this; } }

        public Transform transform { get { return m_Transform; } }

        public string tag
        {
            get { return m_Tag; }
            // Any non-empty string is stored as the tag, while Unity rejects a tag that is not
            // defined in its tag list; null or empty falls back to "Untagged".
            set { m_Tag = string.IsNullOrEmpty(value) ? "Untagged" : value; }
        }

        /// <summary>
        /// A plain string comparison with no check that the tag exists, while Unity reports an
        /// error when asked to compare against an undefined tag.
        /// </summary>
        public bool CompareTag(string tag) { return m_Tag == tag; }

        public int layer
        {
            get { return m_Layer; }
            // Any int is stored here, while Unity accepts only layers 0 to 31 and reports an error
            // for any other value.
            set { m_Layer = value; }
        }

        // ---- activation ----

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed || m_IsAsset || !m_ActiveSelf) return false;
                Transform p = m_Transform.m_Parent;
                return p == null || p.m_GameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.ActivationChanged(this, now);
        }

        // ---- components ----

        public Component AddComponent(Type componentType)
        {
            return Engine.AddComponent(this, componentType);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Engine.AddComponent(this, typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>()
        {
            Component c = GetComponent(typeof(T));
            return c == null ? default(T) : (T)(object)c;
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> list = new List<Component>();
            CollectOwn(type, list);
            return list.ToArray();
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && c is T t) results.Add(t);
        }

        internal void CollectOwn(Type type, List<Component> into)
        {
            foreach (Component c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) into.Add(c);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !m_IsAsset) return null;
            if (includeInactive || m_ActiveSelf)
            {
                Component c = GetComponent(type);
                if (c != null) return c;
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                if (!includeInactive && !child.m_GameObject.m_ActiveSelf) continue;
                Component c = child.m_GameObject.GetComponentInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }

        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            Component c = GetComponentInChildren(typeof(T), includeInactive);
            return c == null ? default(T) : (T)(object)c;
        }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        internal void CollectInChildren(Type type, bool includeInactive, List<Component> into)
        {
            if (!includeInactive && !m_ActiveSelf) return;
            CollectOwn(type, into);
            foreach (Transform child in m_Transform.m_Children)
                child.m_GameObject.CollectInChildren(type, includeInactive, into);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            if (includeInactive || activeInHierarchy || m_IsAsset) CollectInChildren(type, includeInactive, list);
            return list.ToArray();
        }

        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            GetComponentsInChildren(includeInactive, list);
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            List<Component> list = new List<Component>();
            if (includeInactive || activeInHierarchy || m_IsAsset) CollectInChildren(typeof(T), includeInactive, list);
            foreach (Component c in list) results.Add((T)(object)c);
        }

        public void GetComponentsInChildren<T>(List<T> results) { GetComponentsInChildren(false, results); }

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.activeInHierarchy && !m_IsAsset) continue;
                Component c = t.m_GameObject.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        public Component GetComponentInParent(Type type) { return GetComponentInParent(type, false); }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            Component c = GetComponentInParent(typeof(T), includeInactive);
            return c == null ? default(T) : (T)(object)c;
        }

        public T GetComponentInParent<T>() { return GetComponentInParent<T>(false); }

        public Component[] GetComponentsInParent(Type type, bool includeInactive)
        {
            List<Component> list = new List<Component>();
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.m_GameObject.activeInHierarchy && !m_IsAsset) continue;
                t.m_GameObject.CollectOwn(type, list);
            }
            return list.ToArray();
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            foreach (Component c in GetComponentsInParent(typeof(T), includeInactive)) list.Add((T)(object)c);
            return list.ToArray();
        }

        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

        public void GetComponentsInParent<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            results.AddRange(GetComponentsInParent<T>(includeInactive));
        }

        // ---- messages ----

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = Messaging.Send(this, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool any = false;
            List<Component> all = new List<Component>();
            CollectInChildren(typeof(Component), false, all);
            List<GameObject> gos = new List<GameObject>();
            foreach (Component c in all) if (!gos.Contains(c.gameObject)) gos.Add(c.gameObject);
            foreach (GameObject go in gos) any |= Messaging.Send(go, methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            for (Transform t = m_Transform; t != null; t = t.m_Parent) any |= Messaging.Send(t.m_GameObject, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessageUpwards " + methodName + " has no receiver!");
        }

        // ---- find ----

        /// <summary>Finds an active GameObject by name, or by path ("/Root/Child" from a root, "A/B" below any A).</summary>
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.StartsWith("/"))
            {
                string rest = name.Substring(1);
                int slash = rest.IndexOf('/');
                string rootName = slash < 0 ? rest : rest.Substring(0, slash);
                foreach (GameObject go in Engine.LiveGameObjects())
                {
                    if (go.m_Transform.m_Parent != null || go.name != rootName || !go.activeInHierarchy) continue;
                    if (slash < 0) return go;
                    Transform t = go.m_Transform.Find(rest.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            int s = name.IndexOf('/');
            if (s < 0)
            {
                foreach (GameObject go in Engine.LiveGameObjects())
                    if (go.name == name && go.activeInHierarchy) return go;
                return null;
            }
            string first = name.Substring(0, s);
            foreach (GameObject go in Engine.LiveGameObjects())
            {
                if (go.name != first || !go.activeInHierarchy) continue;
                Transform t = go.m_Transform.Find(name.Substring(s + 1));
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }
}
