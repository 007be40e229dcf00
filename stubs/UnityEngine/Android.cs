// Part of the Unity engine stand-in: the Java bridge (no Java runtime: calls return default values unless the host answers them).
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    /// <summary>
    /// A Java object handle. There is no Java side: each call goes to EngineHost.JavaCallHandler when the host set
    /// one (it may answer, e.g. a device permission check), else it does nothing and returns the type's default.
    /// </summary>
    public class AndroidJavaObject : IDisposable
    {
        private readonly string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

        private T Ask<T>(string member, object[] args)
        {
            Func<string, string, object[], Type, object> h = EngineHost.JavaCallHandler;
            if (h == null) return default(T);
            object r = h(m_ClassName, member, args ?? new object[0], typeof(T));
            return r is T t ? t : default(T);
        }

        public void Call(string methodName, params object[] args) { Ask<object>(methodName, args); }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Ask<ReturnType>(methodName, args); }
        public void CallStatic(string methodName, params object[] args) { Ask<object>(methodName, args); }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Ask<ReturnType>(methodName, args); }
        public FieldType Get<FieldType>(string fieldName) { return Ask<FieldType>(fieldName, null); }
        public FieldType GetStatic<FieldType>(string fieldName) { return Ask<FieldType>(fieldName, null); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
