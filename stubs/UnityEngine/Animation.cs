// Stand-in for Unity's legacy Animation: named states with clips, timing, queues, Transform curves and animation events. A name without a clip gets a blank clip (length 0).
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        internal readonly List<KeyValuePair<string, AnimationCurve>> curves = new List<KeyValuePair<string, AnimationCurve>>();
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public float length { get; set; }
        public WrapMode wrapMode { get; set; }

        // Keeps a curve on a Transform property ("localPosition.x", "localScale.y" ...) of the object at relativePath.
        public void SetCurve(string relativePath, System.Type type, string propertyName, AnimationCurve curve)
        {
            // The type argument is ignored: a curve is keyed by path and property name alone, and
            // Apply only ever writes localPosition, localScale and localEulerAngles of a
            // Transform.
            curves.RemoveAll(c => c.Key == relativePath + "|" + propertyName);
            if (curve == null) return;
            curves.Add(new KeyValuePair<string, AnimationCurve>(relativePath + "|" + propertyName, curve));
            foreach (var k in curve.keys) length = Mathf.Max(length, k.time);
        }
        public void AddEvent(AnimationEvent evt) { events.Add(evt); length = Mathf.Max(length, evt.time); }
    }

    public sealed class AnimationEvent
    {
        public string functionName { get; set; } = "";
        public float time { get; set; }
        public string stringParameter { get; set; } = "";
        public float floatParameter { get; set; }
        public int intParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    // Keys joined by straight lines, held flat before the first and after the last.
    public class AnimationCurve
    {
        readonly List<Keyframe> list = new List<Keyframe>();

        public Keyframe[] keys { get { return list.ToArray(); } }

        public int AddKey(float time, float value)
        {
            int i = 0;
            while (i < list.Count && list[i].time < time) i++;
            if (i < list.Count && list[i].time == time) return -1;
            list.Insert(i, new Keyframe(time, value));
            return i;
        }
        public float Evaluate(float time)
        {
            if (list.Count == 0) return 0f;
            if (time <= list[0].time) return list[0].value;
            for (int i = 1; i < list.Count; i++)
                if (time <= list[i].time)
                {
                    var a = list[i - 1]; var b = list[i];
                    return Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time));
                }
            return list[list.Count - 1].value;
        }
    }

    public class AnimationState
    {
        internal AnimationClip clipValue;
        internal bool playing;
        internal float baseTime, t0, speedValue = 1f, lastTime = -1f;
        internal int f0;

        public string name { get; internal set; }
        public AnimationClip clip { get { return clipValue; } }
        public WrapMode wrapMode { get; set; }
        public float weight { get; set; } = 1f;
        public bool enabled { get { return playing; } set { if (value && !playing) Start(); playing = value; } }
        public float length { get { return clipValue == null ? 0f : clipValue.length; } }
        public float speed { get { return speedValue; } set { baseTime = time; t0 = Time.time; speedValue = value; } }
        public float time
        {
            get { return playing ? baseTime + (Time.time - t0) * speedValue : baseTime; }
            set { baseTime = value; t0 = Time.time; }
        }
        public float normalizedTime { get { return length > 0f ? time / length : 0f; } set { time = value * length; } }

        internal void Start() { lastTime = -1f; playing = true; baseTime = speedValue < 0f ? length : 0f; t0 = Time.time; f0 = Time.frameCount; }
        internal bool Ended
        {
            get
            {
                if (!playing || wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever) return false;
                if (Time.frameCount <= f0) return false;
                float t = time;
                return speedValue >= 0f ? t >= length : t <= 0f;
            }
        }
    }

    public class Animation : Behaviour
    {
        internal static readonly HashSet<Animation> running = new HashSet<Animation>();
        readonly List<AnimationState> states = new List<AnimationState>();
        readonly List<AnimationState> queue = new List<AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool isPlaying { get { Tick(); return states.Exists(s => s.playing); } }

        public AnimationState this[string name] { get { return State(name); } }

        AnimationState State(string name)
        {
            var s = states.Find(x => x.name == name);
            if (s != null) return s;
            // Where Unity gives null for a name with no state, and its Play returns false, this
            // stub adds the state, so Play always returns true.
            AddClip(clip != null && clip.name == name ? clip : new AnimationClip { name = name }, name);
            return states.Find(x => x.name == name);
        }

        // Ends finished non-looping states and starts what was queued behind them.
        void Tick()
        {
            foreach (var s in states) if (s.Ended) s.playing = false;
            if (queue.Count > 0 && !states.Exists(s => s.playing))
            {
                var next = queue[0];
                queue.RemoveAt(0);
                Begin(next);
            }
        }
        void Begin(AnimationState s) { s.Start(); running.Add(this); }

        // Once a frame: apply the clips' curves to the transforms and send the events passed since the last frame.
        internal void Advance()
        {
            if (!Alive(this) || !gameObject.activeInHierarchy) { running.Remove(this); return; }
            foreach (var s in states.ToArray())
            {
                if (!s.playing) continue;
                float t = s.time, len = s.length;
                // PingPong is sampled like Loop, jumping back to the start instead of running
                // backward as Unity does.
                bool loop = s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong;
                t = loop && len > 0f ? Mathf.Repeat(t, len) : Mathf.Clamp(t, 0f, len);
                foreach (var kv in s.clipValue.curves) Apply(kv.Key, kv.Value.Evaluate(t));
                foreach (var e in s.clipValue.events.ToArray())
                    if (e.time > s.lastTime && e.time <= t || loop && t < s.lastTime && (e.time > s.lastTime || e.time <= t)) Fire(e);
                s.lastTime = t;
            }
            Tick();
            if (!states.Exists(s => s.playing) && queue.Count == 0) running.Remove(this);
        }

        void Apply(string key, float value)
        {
            var parts = key.Split('|');
            var t = parts[0] == "" ? transform : transform.Find(parts[0]);
            var prop = parts[1].Split('.');
            int axis = prop.Length > 1 ? prop[1][0] - 'x' : -1;
            if (t == null || axis < 0 || axis > 2) return;
            if (prop[0] == "localPosition") { var v = t.localPosition; v[axis] = value; t.localPosition = v; }
            else if (prop[0] == "localScale") { var v = t.localScale; v[axis] = value; t.localScale = v; }
            else if (prop[0] == "localEulerAngles") { var v = t.localEulerAngles; v[axis] = value; t.localEulerAngles = v; }
        }

        // Calls the event's function on this object's scripts with the parameter it takes.
        void Fire(AnimationEvent e)
        {
            bool any = false;
            foreach (var c in gameObject.components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b == null || !Alive(b)) continue;
                foreach (var arg in new object[] { e, e.stringParameter, e.floatParameter, e.intParameter, e.objectReferenceParameter })
                {
                    var m = Engine.FindMethod(b.GetType(), e.functionName, arg);
                    if (m == null) continue;
                    any = true;
                    Engine.Invoke(b, m, arg);
                    break;
                }
            }
            if (!any) Debug.LogError("AnimationEvent '" + e.functionName + "' has no receiver! Are you missing a component?");
        }

        public void AddClip(AnimationClip c, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { name = newName, clipValue = c, wrapMode = wrapMode != WrapMode.Default ? wrapMode : c.wrapMode });
        }
        public AnimationClip GetClip(string name) { return State(name).clip; }
        public bool IsPlaying(string name) { Tick(); var s = states.Find(x => x.name == name); return s != null && s.playing; }

        public bool Play() { return clip != null && Play(clip.name, PlayMode.StopSameLayer); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            var st = State(animation);
            foreach (var s in states) if (s != st) s.playing = false; // every state is on layer 0
            queue.Clear();
            Begin(st);
            return true;
        }
        /// <summary>
        /// The CrossFade and CrossFadeQueued overloads ignore fadeLength and switch at once, where
        /// Unity blends over that time.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }
        public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f)
        {
            var s = State(animation);
            // The weight is stored but never used when curves are applied, and fadeLength is
            // ignored, so Blend acts at full strength at once.
            s.weight = targetWeight;
            if (!s.playing) Begin(s);
        }

        public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { return PlayQueued(animation, queue, PlayMode.StopSameLayer); }
        public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode)
        {
            var s = State(animation);
            Tick();
            if (queue == QueueMode.PlayNow || !states.Exists(x => x.playing)) Play(animation, mode);
            else this.queue.Add(s);
            return s;
        }
        public AnimationState CrossFadeQueued(string animation) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength) { return PlayQueued(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return PlayQueued(animation, queue); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode) { return PlayQueued(animation, queue, mode); }

        /// <summary>
        /// Unlike Unity, Stop does not rewind: a stopped state's time reads back its stored base
        /// time.
        /// </summary>
        public void Stop() { foreach (var s in states) s.playing = false; queue.Clear(); }
        public void Stop(string name) { var s = states.Find(x => x.name == name); if (s != null) s.playing = false; }
    }
}
