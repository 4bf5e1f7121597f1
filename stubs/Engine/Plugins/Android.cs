// Stand-in for the engine's Android bridge (AndroidJavaClass, AndroidJavaObject,
// AndroidJavaException). This machine has no device and no Java VM, so constructing a Java class
// or object fails with an AndroidJavaException, as a lookup fails where the app is not present;
// the callers catch it (or let it surface) as they do on a machine without the app.
using System;

namespace UnityEngine
{
    public sealed partial class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message, string javaStackTrace) : base(message) { this.javaStackTrace = javaStackTrace; }
        public string javaStackTrace { get; }
    }

    public partial class AndroidJavaObject : IDisposable
    {
        protected AndroidJavaObject() { }
        public AndroidJavaObject(string className, params object[] args) { throw NoJava(className); }

        internal static AndroidJavaException NoJava(string what) =>
            new AndroidJavaException("java.lang.ClassNotFoundException: " + what + " (no Java VM on this machine)", "");

        public void Call(string methodName, params object[] args) => throw NoJava(methodName);
        public T Call<T>(string methodName, params object[] args) => throw NoJava(methodName);
        public T CallStatic<T>(string methodName, params object[] args) => throw NoJava(methodName);
        public T GetStatic<T>(string fieldName) => throw NoJava(fieldName);
        public void Dispose() { }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { throw NoJava(className); }
    }
}
