// Stand-in for the phone behind Unity's AndroidJavaClass/AndroidJavaObject: every Java call lands here and is recorded.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Phone
    {
        public struct Call
        {
            public string className, method;
            public object[] args;
            public override string ToString() { return className + "." + method + "(" + string.Join(", ", args) + ")"; }
        }

        // Every call the game made to the phone, in order.
        public static readonly List<Call> Calls = new List<Call>();

        // The phone's answer to one Java call (null: nothing to return).
        public static object Answer(string className, string method, object[] args)
        {
            Calls.Add(new Call { className = className, method = method, args = args ?? new object[0] });
            return null;
        }
    }
}
