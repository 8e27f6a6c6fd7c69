// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject). The Android side with its
// ad SDK is a service that isn't here: each call on a Java object is printed with its arguments.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string name;
        public AndroidJavaObject(string className, params object[] args) { name = className; }
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(name + "." + fieldName);
        public void Call(string methodName, params object[] args) => Console.WriteLine($"android: {name}.{methodName}({string.Join(", ", args)})");
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
