// Stand-in for Unity's AndroidJavaClass/AndroidJavaObject: Java calls are handed to Phone.Answer.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;

        public AndroidJavaObject(string className, params object[] args) : this(className, true) { Phone.Answer(className, "<init>", args); }
        internal AndroidJavaObject(string className, bool existing) { this.className = className; }

        static T As<T>(object v)
        {
            if (v == null) return default(T);
            if (v is T) return (T)v;
            return (T)Convert.ChangeType(v, typeof(T));
        }

        public void Call(string methodName, params object[] args) { Phone.Answer(className, methodName, args); }
        public T Call<T>(string methodName, params object[] args) { return As<T>(Phone.Answer(className, methodName, args)); }
        public void CallStatic(string methodName, params object[] args) { Phone.Answer(className, methodName, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Phone.Answer(className, methodName, args)); }
        public T Get<T>(string fieldName) { return As<T>(Phone.Answer(className, fieldName, new object[0])); }
        public void Set<T>(string fieldName, T val) { Phone.Answer(className, fieldName, new object[] { val }); }
        public T GetStatic<T>(string fieldName)
        {
            var v = Phone.Answer(className, fieldName, new object[0]);
            // If Phone.Answer gives null for currentActivity, a placeholder object is returned,
            // and calls on it still go to Phone.Answer.
            if (v == null && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + ".currentActivity", true);
            return As<T>(v);
        }
        public void SetStatic<T>(string fieldName, T val) { Phone.Answer(className, fieldName, new object[] { val }); }
        /// <summary>
        /// Unity's Dispose releases the Java reference; here it does nothing.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }
}
