// Stand-in for Unity's Input: no device; keys, buttons and touches are set by the host or a test.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressNext = new HashSet<KeyCode>(), releaseNext = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<Touch> touchList = new List<Touch>();

        // Holds or releases a key from the next frame on (GetKeyDown/GetKeyUp see it for that one frame).
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed == held.Contains(key)) return;
            if (pressed) { held.Add(key); pressNext.Add(key); } else { held.Remove(key); releaseNext.Add(key); }
        }
        public static void SetTouches(params Touch[] touches) { touchList.Clear(); touchList.AddRange(touches); }

        internal static void NextFrame()
        {
            down.Clear(); up.Clear();
            // A key set pressed and then released before this call ends up in both down and up for
            // the coming frame, while GetKey is already false for it. SetKey's early return also
            // means a repeated press or release adds nothing.
            down.UnionWith(pressNext); up.UnionWith(releaseNext);
            pressNext.Clear(); releaseNext.Clear();
        }
        internal static void Reset()
        {
            held.Clear(); pressNext.Clear(); releaseNext.Clear(); down.Clear(); up.Clear(); touchList.Clear();
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static int touchCount { get { return touchList.Count; } }
        public static Touch GetTouch(int index) { return touchList[index]; }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }
}
