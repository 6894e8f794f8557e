// Stand-in for Unity's bridge to Android's Java classes, here for the exit-dialog plug-in: an
// object's Call prints the call that would reach Java.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string javaName;
        public AndroidJavaObject(string javaName) => this.javaName = javaName;
        public void Call(string methodName, params object[] args) => Console.WriteLine("Android: " + javaName + "." + methodName + "()");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        public T CallStatic<T>(string methodName) => (T)(object)new AndroidJavaObject(javaName + "." + methodName);
    }
}
