// Stand-in for the Unity engine: textures, sprites, materials, renderers and cameras (state kept, nothing drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { public virtual int width { get; set; } public virtual int height { get; set; } }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7 }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        // No image decoder here: the bytes are kept, the size stays.
        public bool LoadImage(byte[] data) { this.data = data; return data != null && data.Length > 0; }
        byte[] data;
    }
    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { }
        public static RenderTexture active { get; set; }
        public bool Create() => true;
        public void Release() { }
    }
    public static class ColorUtility
    {
        public static string ToHtmlStringRGB(Color c) { Color32 k = c; return $"{k.r:X2}{k.g:X2}{k.b:X2}"; }
        public static string ToHtmlStringRGBA(Color c) { Color32 k = c; return $"{k.r:X2}{k.g:X2}{k.b:X2}{k.a:X2}"; }
        // #RGB, #RGBA, #RRGGBB, #RRGGBBAA or a few colour names.
        public static bool TryParseHtmlString(string s, out Color color)
        {
            color = default;
            if (string.IsNullOrEmpty(s)) return false;
            var named = new System.Collections.Generic.Dictionary<string, Color> { ["red"] = Color.red, ["green"] = Color.green, ["blue"] = Color.blue, ["white"] = Color.white, ["black"] = Color.black, ["yellow"] = Color.yellow, ["cyan"] = Color.cyan, ["magenta"] = Color.magenta, ["grey"] = Color.gray, ["gray"] = Color.gray, ["clear"] = Color.clear };
            if (s[0] != '#') { if (!named.TryGetValue(s.ToLowerInvariant(), out var n)) return false; color = n; return true; }
            var h = s.Substring(1);
            if (h.Length == 3 || h.Length == 4) h = string.Concat(System.Linq.Enumerable.Select(h, ch => new string(ch, 2)));
            if (h.Length == 6) h += "FF";
            if (h.Length != 8 || !uint.TryParse(h, System.Globalization.NumberStyles.HexNumber, null, out var v)) return false;
            color = new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
            return true;
        }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; internal set; }
        public Rect rect { get; internal set; }
        public Vector2 pivot { get; internal set; }
        public float pixelsPerUnit { get; internal set; } = 100f;
        /// <summary>
        /// Bounds are always centred on zero here whatever the pivot, while Unity shifts the centre
        /// by the pivot.
        /// </summary>
        public Bounds bounds => new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) => new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
    }

    public sealed class Shader : Object
    {
        // A stand-in shader declares no properties.
        public int GetPropertyCount() => 0;
        public string GetPropertyName(int index) => throw new IndexOutOfRangeException();
        public Rendering.ShaderPropertyType GetPropertyType(int index) => throw new IndexOutOfRangeException();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly Dictionary<int, object> globals = new Dictionary<int, object>();
        public static int PropertyToID(string name) { lock (ids) { if (!ids.TryGetValue(name, out var id)) ids[name] = id = ids.Count + 1; return id; } }
        /// <summary>
        /// Any name gives a new shader here, unlike Unity, which returns null for a shader it
        /// cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
        public static void SetGlobalFloat(string name, float value) => globals[PropertyToID(name)] = value;
        public static void SetGlobalFloat(int id, float value) => globals[id] = value;
        public static float GetGlobalFloat(string name) => GetGlobalFloat(PropertyToID(name));
        public static float GetGlobalFloat(int id) => globals.TryGetValue(id, out var v) && v is float f ? f : 0f;
        public static void SetGlobalColor(string name, Color value) => globals[PropertyToID(name)] = value;
        public static void SetGlobalColor(int id, Color value) => globals[id] = value;
        public static Color GetGlobalColor(string name) => GetGlobalColor(PropertyToID(name));
        public static Color GetGlobalColor(int id) => globals.TryGetValue(id, out var v) && v is Color c ? c : default;
    }

    // Shared by Material and MaterialPropertyBlock: values kept by property id.
    public abstract class PropertySheet
    {
        internal readonly Dictionary<int, object> values = new Dictionary<int, object>();
        T Get<T>(int id) => values.TryGetValue(id, out var v) && v is T t ? t : default;
        public void SetFloat(string name, float value) => values[Shader.PropertyToID(name)] = value;
        public void SetFloat(int id, float value) => values[id] = value;
        public float GetFloat(string name) => Get<float>(Shader.PropertyToID(name));
        public float GetFloat(int id) => Get<float>(id);
        public void SetInt(string name, int value) => values[Shader.PropertyToID(name)] = value;
        public void SetInt(int id, int value) => values[id] = value;
        public int GetInt(string name) => Get<int>(Shader.PropertyToID(name));
        public int GetInt(int id) => Get<int>(id);
        public void SetColor(string name, Color value) => values[Shader.PropertyToID(name)] = value;
        public void SetColor(int id, Color value) => values[id] = value;
        public Color GetColor(string name) => Get<Color>(Shader.PropertyToID(name));
        public Color GetColor(int id) => Get<Color>(id);
        public void SetVector(string name, Vector4 value) => values[Shader.PropertyToID(name)] = value;
        public void SetVector(int id, Vector4 value) => values[id] = value;
        public Vector4 GetVector(string name) => Get<Vector4>(Shader.PropertyToID(name));
        public Vector4 GetVector(int id) => Get<Vector4>(id);
        public void SetTexture(string name, Texture value) => values[Shader.PropertyToID(name)] = value;
        public void SetTexture(int id, Texture value) => values[id] = value;
        public Texture GetTexture(string name) => Get<Texture>(Shader.PropertyToID(name));
        public Texture GetTexture(int id) => Get<Texture>(id);
    }

    public class Material : Object
    {
        readonly MaterialPropertyBlock props = new MaterialPropertyBlock();
        public Material(Shader shader) { this.shader = shader; }
        /// <summary>
        /// Keywords are not copied here, unlike Unity, whose copy carries the source's enabled
        /// keywords along.
        /// </summary>
        public Material(Material source) { shader = source.shader; foreach (var kv in source.props.values) props.values[kv.Key] = kv.Value; name = source.name; }
        public Shader shader { get; set; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => props.GetTexture("_MainTex"); set => props.SetTexture("_MainTex", value); }
        public Vector2 mainTextureOffset { get => props.GetVector("_MainTex_ST_Offset"); set => props.SetVector("_MainTex_ST_Offset", value); }
        /// <summary>
        /// True only for a property that was set on this material, while Unity asks whether the
        /// shader declares it.
        /// </summary>
        public bool HasProperty(string name) => props.values.ContainsKey(Shader.PropertyToID(name));
        public bool HasProperty(int id) => props.values.ContainsKey(id);
        public void SetFloat(string name, float value) => props.SetFloat(name, value);
        public void SetFloat(int id, float value) => props.SetFloat(id, value);
        public float GetFloat(string name) => props.GetFloat(name);
        public float GetFloat(int id) => props.GetFloat(id);
        public void SetInt(string name, int value) => props.SetInt(name, value);
        public void SetInt(int id, int value) => props.SetInt(id, value);
        public void SetColor(string name, Color value) => props.SetColor(name, value);
        public void SetColor(int id, Color value) => props.SetColor(id, value);
        public Color GetColor(string name) => props.GetColor(name);
        public Color GetColor(int id) => props.GetColor(id);
        public void SetVector(string name, Vector4 value) => props.SetVector(name, value);
        public void SetVector(int id, Vector4 value) => props.SetVector(id, value);
        public Vector4 GetVector(string name) => props.GetVector(name);
        public Vector4 GetVector(int id) => props.GetVector(id);
        public void SetTexture(string name, Texture value) => props.SetTexture(name, value);
        public void SetTexture(int id, Texture value) => props.SetTexture(id, value);
        readonly HashSet<string> keywords = new HashSet<string>();
        public void CopyPropertiesFromMaterial(Material m) { props.values.Clear(); foreach (var kv in m.props.values) props.values[kv.Key] = kv.Value; }
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => keywords.Contains(keyword);
    }

    public sealed class MaterialPropertyBlock : PropertySheet
    {
        public bool isEmpty => values.Count == 0;
        public void Clear() => values.Clear();
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        Material[] own;
        MaterialPropertyBlock block;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Only checks enabled and active here; Unity reports whether any camera actually sees the
        /// renderer.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        /// <summary>
        /// A zero-size box at the transform here; Unity's bounds enclose the rendered geometry in
        /// world space.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, Vector3.zero);
        public Bounds localBounds { get; set; }
        public bool receiveShadows { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public bool allowOcclusionWhenDynamic { get; set; } = true;
        public MotionVectorGenerationMode motionVectorGenerationMode { get; set; }
        public Material sharedMaterial { get => shared.Length > 0 ? shared[0] : null; set => sharedMaterials = new[] { value }; }
        public Material[] sharedMaterials { get => (Material[])shared.Clone(); set { shared = value ?? new Material[0]; own = null; } }
        // Reading material gives this renderer its own copies, as Unity does.
        public Material material { get => materials.Length > 0 ? materials[0] : null; set => materials = new[] { value }; }
        public Material[] materials
        {
            get { if (own == null) own = Array.ConvertAll(shared, m => m == null ? null : new Material(m)); return (Material[])own.Clone(); }
            set { own = value ?? new Material[0]; shared = own; }
        }
        /// <summary>
        /// A null block throws here, unlike Unity, where null clears the renderer's property block.
        /// </summary>
        public void SetPropertyBlock(MaterialPropertyBlock properties) { block = new MaterialPropertyBlock(); foreach (var kv in properties.values) block.values[kv.Key] = kv.Value; }
        public void GetPropertyBlock(MaterialPropertyBlock dest) { dest.Clear(); if (block != null) foreach (var kv in block.values) dest.values[kv.Key] = kv.Value; }
        public bool HasPropertyBlock() => block != null && !block.isEmpty;
    }

    public enum SpriteDrawMode { Simple, Sliced, Tiled }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
        public Vector2 size { get; set; } = Vector2.one;
        public SpriteDrawMode drawMode { get; set; }
    }
    public enum MotionVectorGenerationMode { Camera, Object, ForceNoMotion }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { public bool updateWhenOffscreen { get; set; } public Mesh sharedMesh { get; set; } }
    public sealed class MeshFilter : Component { public Mesh mesh { get; set; } public Mesh sharedMesh { get => mesh; set => mesh = value; } }
    public sealed class Mesh : Object
    {
        /// <summary>
        /// The getter hands out the stored array itself here, while Unity returns a copy on each
        /// read.
        /// </summary>
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
        public void RecalculateBounds() { if (vertices.Length == 0) { bounds = default; return; } var b = new Bounds(vertices[0], Vector3.zero); foreach (var v in vertices) b.Encapsulate(v); bounds = b; }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, value); }
        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public void SetPosition(int index, Vector3 position) => points[index] = position;
        public Vector3 GetPosition(int index) => points[index];
        /// <summary>
        /// Replaces the points and changes positionCount to the array's length, unlike Unity, which
        /// keeps positionCount and copies only that many.
        /// </summary>
        public void SetPositions(Vector3[] positions) { points = (Vector3[])positions.Clone(); }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float widthMultiplier { get; set; } = 1f;
        public bool emitting { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
        public void Clear() { }
    }

    public enum TransparencySortMode { Default, Perspective, Orthographic, CustomAxis }
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public sealed class Camera : Behaviour
    {
        public enum MonoOrStereoscopicEye { Left, Right, Mono }
        static readonly List<Camera> cameras = new List<Camera>();
        public Camera() { cameras.Add(this); }
        // The enabled camera tagged MainCamera, as in Unity.
        public static Camera main => cameras.Find(c => c && c.isActiveAndEnabled && c.CompareTag("MainCamera"));
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public RenderTexture targetTexture { get; set; }
        public TransparencySortMode transparencySortMode { get; set; }
        public Vector3 transparencySortAxis { get; set; } = Vector3.forward;
        float[] cullDistances = new float[32];
        public float[] layerCullDistances { get => (float[])cullDistances.Clone(); set => cullDistances = (float[])value.Clone(); }
        public void CalculateFrustumCorners(Rect viewport, float z, MonoOrStereoscopicEye eye, Vector3[] outCorners)
        {
            // Corners in camera space at distance z: bottom-left, top-left, top-right, bottom-right.
            float h = HalfHeightAt(z), w = h * aspect;
            for (int i = 0; i < 4; i++)
            {
                float vx = i >= 2 ? viewport.xMax : viewport.xMin, vy = i == 1 || i == 2 ? viewport.yMax : viewport.yMin;
                outCorners[i] = new Vector3((vx * 2f - 1f) * w, (vy * 2f - 1f) * h, z);
            }
        }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public int pixelWidth => Mathf.RoundToInt(Screen.width * rect.width);
        public int pixelHeight => Mathf.RoundToInt(Screen.height * rect.height);
        /// <summary>
        /// Setting aspect is ignored here, unlike Unity, where a set value overrides the one taken
        /// from the pixel size.
        /// </summary>
        public float aspect { get => pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; set { } }
        float HalfHeightAt(float z) => orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        // Projections of a plain pinhole (or orthographic) camera onto the screen in pixels.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var l = transform.InverseTransformPoint(p); float h = HalfHeightAt(l.z); if (h == 0f) h = 1e-6f;
            float sx = l.x / (h * aspect), sy = l.y / h;
            return new Vector3((sx + 1f) * 0.5f * pixelWidth, (sy + 1f) * 0.5f * pixelHeight, l.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p, MonoOrStereoscopicEye eye) => WorldToScreenPoint(p);
        public Vector3 WorldToViewportPoint(Vector3 p) { var s = WorldToScreenPoint(p); return new Vector3(s.x / Mathf.Max(1, pixelWidth), s.y / Mathf.Max(1, pixelHeight), s.z); }
        public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Mathf.Max(1, pixelWidth), p.y / Mathf.Max(1, pixelHeight), p.z);
        public Vector3 ViewportToScreenPoint(Vector3 p) => new Vector3(p.x * pixelWidth, p.y * pixelHeight, p.z);
        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(ScreenToViewportPoint(p));
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfHeightAt(v.z);
            return transform.TransformPoint(new Vector3((v.x * 2f - 1f) * h * aspect, (v.y * 2f - 1f) * h, v.z));
        }
        public Ray ScreenPointToRay(Vector3 p)
        {
            var a = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)); var b = ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane + 1f));
            return new Ray(a, b - a);
        }
        public Ray ViewportPointToRay(Vector3 p) => ScreenPointToRay(ViewportToScreenPoint(p));
    }

    public enum LightType { Spot, Directional, Point, Area }
    public sealed class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
    }

    public static class RenderSettings { public static Material skybox { get; set; } = new Material((Shader)null) { name = "Skybox" }; }
    public static class GL { public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { } }
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static Matrix4x4 matrix { get; set; }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public struct Resolution
    {
        public int width, height;
        public int refreshRate { get; set; }
        public override string ToString() => $"{width} x {height} @ {refreshRate}Hz";
    }
    public struct DisplayInfo { public int width, height; public string name; public RefreshRate refreshRate; public RectInt workArea; }
    public struct RefreshRate { public uint numerator, denominator; public double value => denominator == 0 ? 0 : (double)numerator / denominator; }
    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

    public static class Screen
    {
        // A 1920x1080 window: no display is attached.
        static Resolution current = new Resolution { width = 1920, height = 1080, refreshRate = 60 };
        public static int width => current.width;
        public static int height => current.height;
        public static float dpi => 96f;
        public static bool fullScreen { get; set; } = true;
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.FullScreenWindow;
        public static Rect safeArea => new Rect(0, 0, width, height);
        public static Resolution currentResolution => current;
        public static Resolution[] resolutions => new[] { new Resolution { width = 1280, height = 720, refreshRate = 60 }, new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
        public static DisplayInfo mainWindowDisplayInfo => new DisplayInfo { width = width, height = height, name = "Display", refreshRate = new RefreshRate { numerator = 60, denominator = 1 }, workArea = new RectInt(0, 0, width, height) };
        public static int sleepTimeout { get; set; }
        /// <summary>
        /// Width and height change at once here; Unity applies a new resolution only once the
        /// current frame ends.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { current.width = width; current.height = height; fullScreen = fullscreen; }
        public static void SetResolution(int width, int height, FullScreenMode mode) { current.width = width; current.height = height; fullScreenMode = mode; fullScreen = mode != FullScreenMode.Windowed; }
        public static void SetResolution(int width, int height, FullScreenMode mode, RefreshRate rate) => SetResolution(width, height, mode);
    }

    public enum CursorLockMode { None, Locked, Confined }
    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Fixed values here, unlike Unity, which reports the actual device.
        /// </summary>
        public static bool supportsGyroscope => false;
        public static string deviceUniqueIdentifier => "standin-device";
        public static string deviceModel => "PC";
        public static string operatingSystem => Environment.OSVersion.ToString();
        public static int systemMemorySize => 8192;
        public static int processorCount => Environment.ProcessorCount;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => level = index;
        static int level;
    }
}
