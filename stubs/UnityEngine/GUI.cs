// Stand-in for Unity's immediate-mode GUI events: there is no device, so the current event is an empty layout event.
namespace UnityEngine
{
    public class Event
    {
        static readonly Event empty = new Event();
        public static Event current { get { return empty; } }

        public EventType type { get; set; } = EventType.Layout;
        public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag; } }
        public bool isKey { get { return type == EventType.KeyDown || type == EventType.KeyUp; } }
        public int clickCount { get; set; }
        public int button { get; set; }
        public KeyCode keyCode { get; set; }
        public char character { get; set; }
        public Vector2 mousePosition { get; set; }
        public void Use() { }
    }
}
