// Stand-in for Unity's UnityEngine.AndroidJavaObject: a handle on a Java object. There is no Java VM
// here, so, as in Unity off an Android device, using one fails with an exception.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        static Exception NoJava() { return new NotSupportedException("AndroidJavaObject: no Java VM on this platform"); }

        public void Call(string methodName, params object[] args) { throw NoJava(); }
        public T Call<T>(string methodName, params object[] args) { throw NoJava(); }
        public T Get<T>(string fieldName) { throw NoJava(); }
        public T GetStatic<T>(string fieldName) { throw NoJava(); }
        public void Set<T>(string fieldName, T val) { throw NoJava(); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
