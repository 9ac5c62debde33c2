// Stand-in for Unity's Resources and TextAsset: data files from the game's Resources folder, prefabs from the host's table, blanks for the rest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] data = new byte[0];
        public TextAsset() { }
        internal TextAsset(string name, byte[] data) { this.name = name; this.data = data; }
        public string text { get { return new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static string dataPath;
        static readonly Dictionary<string, Type[]> prefabTypes = new Dictionary<string, Type[]>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        // The folder that stands for the game's Assets/Resources.
        public static string DataPath
        {
            get
            {
                if (dataPath != null) return dataPath;
                var near = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");
                if (Directory.Exists(near)) return dataPath = near;
                for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                {
                    var p = Path.Combine(d.FullName, "src", "Assets", "Resources");
                    if (Directory.Exists(p)) return dataPath = p;
                }
                return dataPath = near;
            }
            set { dataPath = value; loaded.Clear(); }
        }

        // The host's prefab table: a path and the components its root carries.
        public static void RegisterPrefab(string path, params Type[] components)
        {
            prefabTypes[path] = components;
            loaded.Remove(path);
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            Object asset;
            if (!loaded.TryGetValue(path, out asset) || !Object.Alive(asset)) loaded[path] = asset = Find(path, systemTypeInstance);
            if (systemTypeInstance.IsInstanceOfType(asset)) return asset;
            var g = asset as GameObject;
            if (g != null && typeof(Component).IsAssignableFrom(systemTypeInstance)) return g.GetComponent(systemTypeInstance);
            return null;
        }

        static Object Find(string path, Type type)
        {
            var file = FindFile(path);
            if (file != null) return new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllBytes(file));
            var last = path.Substring(path.LastIndexOf('/') + 1);
            Type[] types;
            // A path with no matching file still gives a blank GameObject when a prefab is
            // registered for it or the type asked for is Object, GameObject or a component. Other
            // non-abstract types get a new blank instance. Unity's Resources.Load returns null for
            // a path that holds no asset.
            if (prefabTypes.TryGetValue(path, out types) || type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var g = new GameObject(last);
                g.isAssetRoot = true;
                var comps = new List<Component>();
                foreach (var t in types ?? new Type[0]) comps.Add(g.AddRaw(t));
                Scene.Created(comps);
                return g;
            }
            if (type == typeof(TextAsset) || type.IsAbstract) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = last;
            return o;
        }

        static string FindFile(string path)
        {
            var dir = new DirectoryInfo(DataPath);
            var parts = path.Split('/');
            for (int i = 0; i < parts.Length - 1 && dir != null; i++)
            {
                if (!dir.Exists) return null;
                var next = (DirectoryInfo)null;
                foreach (var d in dir.GetDirectories()) if (string.Equals(d.Name, parts[i], StringComparison.OrdinalIgnoreCase)) next = d;
                dir = next;
            }
            if (dir == null || !dir.Exists) return null;
            foreach (var f in dir.GetFiles())
                if (f.Extension != ".meta" && string.Equals(Path.GetFileNameWithoutExtension(f.Name), parts[parts.Length - 1], StringComparison.OrdinalIgnoreCase)) return f.FullName;
            return null;
        }

        /// <summary>
        /// This does nothing here. Unity frees loaded assets that nothing references any longer.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }
}
