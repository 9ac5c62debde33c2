// Stand-in for what Unity's scenes and prefab serialization provide: blank placeholders for inspector-set fields, and cloning for Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Scene
    {
        const int MaxDepth = 3;
        static bool IsEngine(Type t) { return t.Namespace == "UnityEngine"; }
        static readonly Dictionary<Type, FieldInfo[]> serialized = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> copied = new Dictionary<Type, FieldInfo[]>();

        internal static T[] Cast<T>(Component[] cs)
        {
            var r = new T[cs.Length];
            for (int i = 0; i < cs.Length; i++) r[i] = (T)(object)cs[i];
            return r;
        }

        internal static void Collect(GameObject g, Type type, bool includeInactive, List<Component> into)
        {
            if (!includeInactive && !g.activeInHierarchy && !g.isAssetTree) return;
            into.AddRange(g.GetComponents(type));
            foreach (var t in g.transform.children) Collect(t.gameObject, type, includeInactive, into);
        }

        internal static IEnumerable<Object> Find(Type type)
        {
            foreach (var g in Engine.objects.ToArray())
            {
                if (!g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (var c in g.components.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        // New components (AddComponent, new GameObject, a prefab): fill placeholders for all of them, then Awake/OnEnable.
        internal static void Created(List<Component> comps)
        {
            var created = new List<Component>();
            var chain = new List<Component>();
            foreach (var c in comps) Fill(c, c, 0, chain, created);
            created.AddRange(comps);
            foreach (var c in created)
                if (c is MonoBehaviour && !c.destroyed && c.gameObject.activeInHierarchy) Engine.Wake((MonoBehaviour)c);
        }

        static bool IsGameComponent(Type t)
        {
            if (IsEngine(t)) return false;
            var menu = (AddComponentMenu)Attribute.GetCustomAttribute(t, typeof(AddComponentMenu), true);
            return menu == null || menu.componentMenu == null || !menu.componentMenu.StartsWith("NGUI/");
        }

        internal static FieldInfo[] Serialized(Type type)
        {
            FieldInfo[] r;
            if (serialized.TryGetValue(type, out r)) return r;
            var l = new List<FieldInfo>();
            for (var t = type; t != null && !IsEngine(t) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) l.Add(f);
            return serialized[type] = l.ToArray();
        }

        static void Fill(object target, Component host, int depth, List<Component> chain, List<Component> created)
        {
            var self = target as Component;
            if (self != null) chain.Add(self);
            foreach (var f in Serialized(target.GetType()))
            {
                var v = f.GetValue(target);
                var slots = v as Array;
                if (slots != null && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                {
                    // an array sized by its initializer: the slots the scene's author filled, each its own blank
                    for (int i = 0; i < slots.Length; i++)
                        if (!Object.Alive(slots.GetValue(i) as Object)) slots.SetValue(Slot(f.FieldType.GetElementType(), f.Name + i, host, depth, chain, created), i);
                    continue;
                }
                if (v != null && !(v is Object && !Object.Alive((Object)v))) continue;
                v = Blank(f.FieldType, f.Name, host, depth, chain, created);
                if (v != null) f.SetValue(target, v);
            }
            if (self != null) chain.Remove(self);
        }

        static object Slot(Type et, string name, Component host, int depth, List<Component> chain, List<Component> created)
        {
            if (!typeof(Component).IsAssignableFrom(et) || et.IsAssignableFrom(typeof(Transform))) return Blank(et, name, host, depth, chain, created);
            var ct = Concrete(et);
            if (ct == null) return null;
            var comp = BlankChild(name, host.transform).AddRaw(ct);
            created.Add(comp);
            if (depth + 1 < MaxDepth) Fill(comp, comp, depth + 1, chain, created);
            return comp;
        }

        static GameObject BlankChild(string name, Transform parent)
        {
            var g = new GameObject(name);
            g.transform.parentValue = parent;
            parent.children.Add(g.transform);
            return g;
        }

        static Type Concrete(Type t)
        {
            if (!t.IsAbstract) return t;
            Type best = null;
            foreach (var k in t.Assembly.GetTypes())
                if (!k.IsAbstract && t.IsAssignableFrom(k) && (best == null || string.CompareOrdinal(k.Name, best.Name) < 0)) best = k;
            return best;
        }

        static object Blank(Type ft, string name, Component host, int depth, List<Component> chain, List<Component> created)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            // An unassigned GameObject or component field is given an object here. It is a new
            // child of the host, a component already in the chain being filled, one under the same
            // root, or one found among active objects. In Unity such a field stays null.
            if (ft == typeof(GameObject)) return BlankChild(name, host.transform);
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (ft.IsAssignableFrom(typeof(Transform))) return BlankChild(name, host.transform).transform;
                if (!IsEngine(ft)) foreach (var c in chain) if (ft.IsInstanceOfType(c)) return c;
                if (IsGameComponent(ft))
                {
                    var near = host.transform.root.gameObject.GetComponentInChildren(ft, true);
                    if (near != null) return near;
                    if (!host.gameObject.isAssetTree) foreach (var o in Find(ft)) return o;
                    if (ft.IsAbstract) return null;
                }
                var ct = Concrete(ft);
                if (ct == null) return null;
                var comp = BlankChild(name, host.transform).AddRaw(ct);
                created.Add(comp);
                if (depth + 1 < MaxDepth) Fill(comp, comp, depth + 1, chain, created);
                return comp;
            }
            // Any other unassigned Object field gets a new instance of its type, or of the
            // concrete subtype whose name sorts first by ordinal order, named after the field.
            // Unity leaves such a field null.
            if (typeof(Object).IsAssignableFrom(ft))
            {
                var ct = Concrete(ft);
                if (ct == null) return null;
                var o = (Object)Activator.CreateInstance(ct, true);
                o.name = name;
                return o;
            }
            if (ft.IsClass && !ft.IsAbstract && ft.IsDefined(typeof(SerializableAttribute), false) && depth + 1 < MaxDepth
                && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                var o = Activator.CreateInstance(ft, true);
                Fill(o, host, depth + 1, chain, created);
                return o;
            }
            return null;
        }

        // ---- Instantiate ----
        internal static Object Instantiate(Object original, KeyValuePair<Vector3, Quaternion>? place)
        {
            if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var comp = original as Component;
            var src = original as GameObject ?? (comp != null ? comp.gameObject : null);
            if (src == null)
            {
                var copy = (Object)CopyPlain(original, new Dictionary<Object, Object>(), 0, true);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = Clone(src, null, map, pairs);
            root.name = src.name + "(Clone)";
            if (place.HasValue) { root.transform.localPositionValue = place.Value.Key; root.transform.localRotationValue = place.Value.Value; }
            foreach (var p in pairs)
            {
                foreach (var f in Copied(p.Key.GetType()))
                {
                    var v = CopyValue(f.GetValue(p.Key), map, 0);
                    if (v != Unserialized) f.SetValue(p.Value, v);
                }
                var b = p.Key as Behaviour;
                if (b != null) ((Behaviour)p.Value).enabledValue = b.enabledValue;
            }
            var comps = new List<Component>();
            foreach (var p in pairs) comps.Add(p.Value);
            var created = new List<Component>();
            var chain = new List<Component>();
            foreach (var c in comps) Fill(c, c, 0, chain, created);
            foreach (var c in created) if (c is MonoBehaviour && c.gameObject.activeInHierarchy) Engine.Wake((MonoBehaviour)c);
            if (root.activeInHierarchy) Engine.Activated(root);
            return comp != null ? (Object)map[comp] : root;
        }

        static GameObject Clone(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(src.name);
            g.tag = src.tag;
            g.layer = src.layer;
            g.activeSelfValue = src.activeSelfValue;
            var t = g.transform;
            t.localPositionValue = src.transform.localPositionValue;
            t.localRotationValue = src.transform.localRotationValue;
            t.localScaleValue = src.transform.localScaleValue;
            if (parent != null) { t.parentValue = parent; parent.children.Add(t); }
            map[src] = g;
            map[src.transform] = t;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var n = g.AddRaw(c.GetType());
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (var child in src.transform.children) Clone(child.gameObject, t, map, pairs);
            return g;
        }

        // Game and NGUI components copy their serialized fields; engine components copy their own state.
        static FieldInfo[] Copied(Type type)
        {
            FieldInfo[] r;
            if (copied.TryGetValue(type, out r)) return r;
            var l = new List<FieldInfo>(Serialized(type));
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                if (IsEngine(t))
                    l.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return copied[type] = l.ToArray();
        }

        // A value Unity would not serialize: the clone keeps what its own constructor gave it.
        static readonly object Unserialized = new object();

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
            var o = v as Object;
            if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
            var arr = v as Array;
            if (arr != null)
            {
                var a = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) a.SetValue(Element(arr.GetValue(i), map, depth), i);
                return a;
            }
            var t = v.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) l.Add(Element(e, map, depth));
                return l;
            }
            var dict = v as IDictionary;
            if (dict != null)
            {
                var d = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in dict) d[e.Key] = Element(e.Value, map, depth);
                return d;
            }
            bool plain = IsEngine(t) || t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System")
                && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
            return plain && depth < 8 ? CopyPlain(v, map, depth + 1, IsEngine(t)) : Unserialized;
        }
        static object Element(object v, Dictionary<Object, Object> map, int depth)
        {
            var c = CopyValue(v, map, depth);
            return c == Unserialized ? v : c;
        }

        static object CopyPlain(object v, Dictionary<Object, Object> map, int depth, bool allFields)
        {
            var t = v.GetType();
            var copy = Activator.CreateInstance(t, true);
            for (var k = t; k != null && k != typeof(object); k = k.BaseType)
                foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (allFields || (!f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))))
                    {
                        var c = CopyValue(f.GetValue(v), map, depth);
                        if (c != Unserialized) f.SetValue(copy, c);
                    }
            return copy;
        }
    }
}
