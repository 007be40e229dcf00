// Part of the Unity engine stand-in: the Java bridge (no Java runtime: calls do nothing and return default values).
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    /// <summary>A Java object handle; every call does nothing and returns the default of its type.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) { }
        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
        public void CallStatic(string methodName, params object[] args) { }
        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }
        public FieldType Get<FieldType>(string fieldName) { return default(FieldType); }
        public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
