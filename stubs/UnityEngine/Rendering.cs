// Stand-in for Unity's rendering objects: renderers, materials, shaders, textures and fonts as plain data; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader with that name, a fresh one on each call. Unity returns null
        /// when no shader of that name exists.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name; renderQueue = source.renderQueue; mainTextureOffset = source.mainTextureOffset;
            foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
            foreach (var kv in source.floats) floats[kv.Key] = kv.Value;
            foreach (var kv in source.textures) textures[kv.Key] = kv.Value;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Texture mainTexture { get { Texture t; return textures.TryGetValue("_MainTex", out t) ? t : null; } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public void SetColor(string propertyName, Color c) { colors[propertyName] = c; }
        public Color GetColor(string propertyName) { Color c; return colors.TryGetValue(propertyName, out c) ? c : Color.white; }
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) { float f; return floats.TryGetValue(propertyName, out f) ? f : 0f; }
        public void SetTexture(string propertyName, Texture t) { textures[propertyName] = t; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Font : Object
    {
        /// <summary>
        /// This does nothing here. In Unity this call adds the given characters to the font's
        /// texture.
        /// </summary>
        public void RequestCharactersInTexture(string characters) { }
    }

    public class Renderer : Component
    {
        Material[] own = new Material[0];
        Material shared;

        public bool enabled { get; set; } = true;

        // The renderer's own copy of its shared material, made on first use as Unity does.
        public Material material
        {
            get { if (own.Length == 0 || own[0] == null) own = new[] { new Material(sharedMaterial) }; return own[0]; }
            set { own = new[] { value }; }
        }
        public Material sharedMaterial
        {
            get { if (shared == null) shared = new Material(Shader.Find("Diffuse")) { name = name }; return own.Length > 0 && own[0] != null ? own[0] : shared; }
            set { shared = value; own = new Material[0]; }
        }
        public Material[] materials { get { if (own.Length == 0) own = new[] { new Material(sharedMaterial) }; return own; } set { own = value ?? new Material[0]; } }
        public Material[] sharedMaterials { get { return new[] { sharedMaterial }; } set { if (value != null && value.Length > 0) sharedMaterial = value[0]; } }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class LineRenderer : Renderer
    {
        readonly List<Vector3> points = new List<Vector3>();
        public void SetVertexCount(int count) { while (points.Count < count) points.Add(Vector3.zero); if (points.Count > count) points.RemoveRange(count, points.Count - count); }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
    }
}
