// Stand-in for the phone behind Unity's AndroidJavaClass/AndroidJavaObject: records every Java call; its carrier SDK answers through UnitySendMessage.
using System.Collections;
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

        // The SIM GetSIMInfo reports, as "carrier,number": carrier 1 China Mobile, 2 China Unicom, 3 China Telecom, 0 none; the number is left blank when unknown.
        public static string SIM = "1,";

        // The phone's answer to one Java call (null: nothing to return).
        public static object Answer(string className, string method, object[] args)
        {
            args = args ?? new object[0];
            Calls.Add(new Call { className = className, method = method, args = args });
            if (method == "GetSIMInfo") UnitySendMessage("PayMgr(Clone)", "SetSIMInfo", SIM);
            // Nothing is paid on this phone: the SIM's carrier SDK reports every bill as failed.
            if (method == "Billing") UnitySendMessage(CarrierSDK(), "Handler_PayFailed", (string)args[0]);
            // Every call returns null here, so nothing the game reads back from Java carries a
            // value.
            return null;
        }

        // The GameObject of the carrier SDK's manager that the game's SetSIMInfo picks for this SIM.
        // The game's managers are live as Loading instantiates them from their LoadPfb/ prefabs: "<name>(Clone)".
        static string CarrierSDK()
        {
            switch (SIM.Split(',')[0].Trim())
            {
                case "2": return "UnicomWoMgr(Clone)";
                case "3": return "AYXSDKMgr(Clone)";
                default: return "YDMMMgr(Clone)";
            }
        }

        // Java's UnityPlayer.UnitySendMessage: handed to the live GameObject of that name on the next frame.
        static void UnitySendMessage(string objectName, string methodName, string message)
        {
            var g = GameObject.Find(objectName);
            var b = g == null ? null : g.GetComponent<MonoBehaviour>();
            if (b == null) Debug.LogError("UnitySendMessage: object " + objectName + " not found!");
            else b.StartCoroutine(Deliver(objectName, methodName, message));
        }

        static IEnumerator Deliver(string objectName, string methodName, string message)
        {
            yield return null;
            var g = GameObject.Find(objectName);
            if (g == null) Debug.LogError("UnitySendMessage: object " + objectName + " not found!");
            else g.SendMessage(methodName, message);
        }
    }
}
