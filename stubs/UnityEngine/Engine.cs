// Stand-in for Unity's player loop: life-cycle messages, coroutines, Invoke and end-of-frame destroys, stepped by the host and tests;
// quitting (OnApplicationQuit, PlayerPrefs saved).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
        internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static float fixedTime;

        internal class InvokeCall { public MonoBehaviour owner; public string method; public float due, rate; }

        // Runs as many 1/30 s frames as fit in the given seconds.
        public static void Step(float seconds)
        {
            // Unlike Unity, every frame lasts exactly FrameTime, and seconds are rounded up to
            // whole frames: 0.05 s gives 1.5, so two frames run.
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
            for (int i = 0; i < frames; i++) Frame();
        }

        // The game quits as Unity quits it: OnApplicationQuit to the running scripts, then PlayerPrefs saved.
        public static void Quit()
        {
            // Only OnApplicationQuit is sent. Unity also runs OnDisable and OnDestroy as the scene
            // unloads, and this Quit skips both.
            foreach (var b in live.ToArray()) if (Runs(b)) Call(b, "OnApplicationQuit", null);
            PlayerPrefs.Save();
        }

        // Destroys every object and clears the loop and the clock; PlayerPrefs are read again at their next use.
        public static void Reset()
        {
            foreach (var g in objects.ToArray()) if (g.transform.parentValue == null) DestroyNow(g);
            objects.Clear(); live.Clear(); Animation.running.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
            Time.Reset(); Input.Reset(); PlayerPrefs.Unload();
            fixedTime = 0f;
        }

        static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = FrameTime;
            Time.realtimeSinceStartup += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.NextFrame();

            for (int pass = 0; pass < 10; pass++)
            {
                bool any = false;
                foreach (var b in live.ToArray())
                    if (!b.started && Runs(b)) { b.started = true; any = true; var r = Call(b, "Start", null) as IEnumerator; if (r != null) StartCoroutine(b, r, null); }
                if (!any) break;
            }

            float dt = Time.deltaTime;
            while (Time.fixedDeltaTime > 0f && fixedTime + Time.fixedDeltaTime <= Time.time)
            {
                fixedTime += Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Each("FixedUpdate");
                RunCoroutines(3);
            }
            Time.deltaTime = dt;

            Each("Update");
            RunCoroutines(0);
            foreach (var i in invokes.ToArray())
            {
                if (!invokes.Contains(i) || Time.time < i.due) continue;
                if (i.rate < 0f) invokes.Remove(i); else i.due += Math.Max(i.rate, 1e-4f);
                if (Object.Alive(i.owner)) Call(i.owner, i.method, null);
            }
            foreach (var a in new List<Animation>(Animation.running)) a.Advance();
            Each("LateUpdate");
            RunCoroutines(2);

            foreach (var d in destroyQueue.ToArray())
                if (d.Value <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Key); }
            coroutines.RemoveAll(c => c.done);
        }

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabledValue && b.gameObjectValue.activeInHierarchy; }

        static void Each(string message)
        {
            foreach (var b in live.ToArray()) if (b.started && Runs(b)) Call(b, message, null);
        }

        // ---- life cycle ----
        internal static void Wake(MonoBehaviour b)
        {
            if (b.awoken || b.destroyed || !b.gameObjectValue.activeInHierarchy) return;
            b.awoken = true;
            live.Add(b);
            Call(b, "Awake", null);
            if (b.enabledValue && !b.destroyed && b.gameObjectValue.activeInHierarchy) Enable(b);
        }
        internal static void Enable(MonoBehaviour b)
        {
            if (b.onEnableCalled) return;
            b.onEnableCalled = true;
            Call(b, "OnEnable", null);
        }
        internal static void Disable(MonoBehaviour b)
        {
            if (!b.onEnableCalled) return;
            b.onEnableCalled = false;
            Call(b, "OnDisable", null);
        }

        // Runs Awake/OnEnable or OnDisable where a change of activeSelf or parent changed activeInHierarchy.
        internal static void Transition(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (was == now) return;
            if (now) Activated(g); else Deactivated(g);
        }
        internal static void Activated(GameObject g)
        {
            foreach (var c in g.components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b == null || !g.activeInHierarchy) continue;
                if (!b.awoken) Wake(b); else if (b.enabledValue) Enable(b);
            }
            foreach (var t in g.transform.children.ToArray()) if (t.gameObject.activeInHierarchy) Activated(t.gameObject);
        }
        static void Deactivated(GameObject g)
        {
            foreach (var c in g.components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b == null) continue;
                Disable(b);
                StopCoroutines(co => co.owner == b);
            }
            foreach (var t in g.transform.children.ToArray()) if (t.gameObject.activeSelf) Deactivated(t.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (!Object.Alive(o)) return;
            var g = o as GameObject;
            var c = o as Component;
            if (g != null)
            {
                if (g.activeInHierarchy) Deactivated(g);
                DestroyTree(g);
                var p = g.transform.parentValue;
                if (p != null) p.children.Remove(g.transform);
            }
            else if (c is Transform) Debug.LogError("Destroying the transform component is not allowed.");
            else if (c != null) { DestroyComponent(c); c.gameObjectValue.components.Remove(c); }
            else o.destroyed = true;
        }
        static void DestroyTree(GameObject g)
        {
            foreach (var t in g.transform.children.ToArray()) DestroyTree(t.gameObject);
            foreach (var c in g.components.ToArray()) DestroyComponent(c);
            g.destroyed = true;
            objects.Remove(g);
        }
        static void DestroyComponent(Component c)
        {
            var b = c as MonoBehaviour;
            if (b != null)
            {
                Disable(b);
                if (b.awoken) Call(b, "OnDestroy", null);
                live.Remove(b);
                invokes.RemoveAll(i => i.owner == b);
                StopCoroutines(co => co.owner == b);
            }
            c.destroyed = true;
        }

        // ---- messages by reflection ----
        static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methods = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();
        static readonly Dictionary<MethodInfo, Type> paramTypes = new Dictionary<MethodInfo, Type>();

        // Instance methods of that name with at most one parameter, public or private, up to MonoBehaviour.
        static MethodInfo[] Methods(Type type, string name)
        {
            Dictionary<string, MethodInfo[]> byName;
            if (!methods.TryGetValue(type, out byName)) methods[type] = byName = new Dictionary<string, MethodInfo[]>();
            MethodInfo[] found;
            if (!byName.TryGetValue(name, out found))
            {
                var l = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name != name || m.ContainsGenericParameters) continue;
                        var ps = m.GetParameters();
                        if (ps.Length > 1) continue;
                        paramTypes[m] = ps.Length == 0 ? null : ps[0].ParameterType;
                        l.Add(m);
                    }
                byName[name] = found = l.ToArray();
            }
            return found;
        }

        // Without an argument the parameterless method wins; with one, the method that takes it.
        internal static MethodInfo FindMethod(Type type, string name, object arg)
        {
            MethodInfo none = null, one = null;
            foreach (var m in Methods(type, name))
            {
                var pt = paramTypes[m];
                if (pt == null) { if (none == null) none = m; }
                else if (one == null && (arg == null ? !pt.IsValueType || Nullable.GetUnderlyingType(pt) != null : pt.IsInstanceOfType(arg) || pt.IsPrimitive && arg.GetType().IsPrimitive)) one = m;
            }
            return arg == null ? none ?? one : one ?? none;
        }

        internal static object Invoke(Component target, MethodInfo m, object arg)
        {
            var pt = paramTypes[m];
            try { return m.Invoke(target, pt == null ? null : new[] { pt.IsPrimitive && arg != null && arg.GetType() != pt ? Convert.ChangeType(arg, pt) : arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        internal static object Call(MonoBehaviour b, string name, object arg)
        {
            var m = FindMethod(b.GetType(), name, arg);
            return m == null ? null : Invoke(b, m, arg);
        }

        internal static bool Send(GameObject g, string name, object arg)
        {
            if (!g.activeInHierarchy) return false;
            bool any = false;
            foreach (var c in g.components.ToArray())
            {
                var b = c as MonoBehaviour;
                if (b == null || b.destroyed) continue;
                var m = FindMethod(b.GetType(), name, arg);
                if (m == null) continue;
                any = true;
                var r = Invoke(b, m, arg) as IEnumerator;
                if (r != null && m.ReturnType != typeof(void)) StartCoroutine(b, r, null);
            }
            return any;
        }

        internal static void AddInvoke(MonoBehaviour b, string name, float time, float rate)
        {
            if (FindMethod(b.GetType(), name, null) == null)
            {
                Debug.LogError("Trying to Invoke method: " + b.GetType().Name + "." + name + " couldn't be called.");
                return;
            }
            invokes.Add(new InvokeCall { owner = b, method = name, due = Time.time + time, rate = rate });
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) return null;
            if (!owner.gameObjectValue.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, name = name, routine = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (var c in coroutines) if (which(c)) c.done = true;
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) co.done = true;
                    continue;
                }
                var y = top.Current;
                co.frame = Time.frameCount;
                co.waitFor = null;
                if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) { co.kind = 1; co.until = Time.time + ((WaitForSeconds)y).seconds; }
                else if (y is WaitForEndOfFrame) co.kind = 2;
                else if (y is WaitForFixedUpdate) co.kind = 3;
                else if (y is Coroutine) { co.kind = 4; co.waitFor = (Coroutine)y; }
                else co.kind = 0;
                return;
            }
        }

        // kind 0 runs after Update (next frame, timed and nested waits), 2 at end of frame, 3 after FixedUpdate.
        static void RunCoroutines(int phase)
        {
            foreach (var co in coroutines.ToArray())
            {
                if (co.done) continue;
                bool ready;
                switch (co.kind)
                {
                    case 0: ready = phase == 0 && Time.frameCount > co.frame; break;
                    case 1: ready = phase == 0 && Time.frameCount > co.frame && Time.time >= co.until; break;
                    case 2: ready = phase == 2; break;
                    case 3: ready = phase == 3; break;
                    default: ready = phase == 0 && (co.waitFor.done || !Object.Alive(co.waitFor.owner)); break;
                }
                if (ready) Advance(co);
            }
        }
    }
}
