// Part of the Unity engine stand-in: rendering types (cameras, renderers, materials, textures) keep state only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13, BGRA32 = 14, ETC_RGB4 = 34, ETC2_RGBA8 = 47 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, Default = 7, RGB565 = 4, ARGB4444 = 5 }
    public enum RenderTextureReadWrite { Default = 0, Linear = 1, sRGB = 2 }
    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
    public enum TextureWrapMode { Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3 }
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

    public sealed class Camera : Behaviour
    {
        private static readonly List<Camera> s_All = new List<Camera>();

        public Camera() { s_All.Add(this); }

        internal override void OnEngineDestroy() { s_All.Remove(this); }

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in s_All)
                    if (!c.m_Destroyed && c.isActiveAndEnabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public static Camera current { get { return main; } }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> l = new List<Camera>();
                foreach (Camera c in s_All) if (!c.m_Destroyed && c.isActiveAndEnabled) l.Add(c);
                return l.ToArray();
            }
        }

        public static int allCamerasCount { get { return allCameras.Length; } }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float depth { get; set; }
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } set { } }
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public Rect pixelRect
        {
            get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }
        public int pixelWidth { get { return (int)(rect.width * Screen.width); } }
        public int pixelHeight { get { return (int)(rect.height * Screen.height); } }
        public RenderTexture targetTexture { get; set; }
        public DepthTextureMode depthTextureMode { get; set; }
        public bool useOcclusionCulling { get; set; } = true;
        public bool allowHDR { get; set; }
        public bool allowMSAA { get; set; }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (orthographic)
                {
                    float h = orthographicSize, w = h * aspect;
                    return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
                }
                return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
            }
            set { }
        }

        public Matrix4x4 worldToCameraMatrix
        {
            get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * transform.worldToLocalMatrix; }
            set { }
        }

        public Matrix4x4 cameraToWorldMatrix { get { return worldToCameraMatrix.inverse; } }

        public void ResetProjectionMatrix() { }
        public void ResetAspect() { }
        public void Render() { }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector4 clip = projectionMatrix * worldToCameraMatrix * new Vector4(position.x, position.y, position.z, 1f);
            float w = clip.w == 0f ? 1f : clip.w;
            Vector3 camSpace = worldToCameraMatrix.MultiplyPoint3x4(position);
            return new Vector3((clip.x / w + 1f) * 0.5f, (clip.y / w + 1f) * 0.5f, -camSpace.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Matrix4x4 inv = (projectionMatrix * worldToCameraMatrix).inverse;
            float nx = position.x * 2f - 1f, ny = position.y * 2f - 1f;
            // depth: distance along the view direction
            Vector3 near = inv.MultiplyPoint(new Vector3(nx, ny, -1f));
            Vector3 far = inv.MultiplyPoint(new Vector3(nx, ny, 1f));
            Vector3 dir = far - near;
            Vector3 fwd = transform.forward;
            float along = Vector3.Dot(dir, fwd);
            Vector3 camPos = transform.position;
            if (orthographic)
            {
                Vector3 onPlane = near - fwd * Vector3.Dot(near - camPos, fwd);
                return onPlane + fwd * position.z;
            }
            if (Math.Abs(along) < 1E-6f) return camPos;
            Vector3 d = dir / along;
            float t0 = Vector3.Dot(near - camPos, fwd);
            return near + d * (position.z - t0);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect pr = pixelRect;
            return new Vector3(pr.x + v.x * pr.width, pr.y + v.y * pr.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect pr = pixelRect;
            return new Vector3((position.x - pr.x) / Math.Max(1f, pr.width), (position.y - pr.y) / Math.Max(1f, pr.height), position.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect pr = pixelRect;
            return new Vector3(pr.x + position.x * pr.width, pr.y + position.y * pr.height, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 a = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 b = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1f));
            return new Ray(a, b - a);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            return ScreenPointToRay(ViewportToScreenPoint(position));
        }
    }

    public class Renderer : Component
    {
        internal Material[] m_Materials = new Material[0];
        private bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public bool isVisible { get { return m_Enabled && gameObject.activeInHierarchy; } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }

        public Material material
        {
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public Material[] materials
        {
            get { return sharedMaterials; }
            set { sharedMaterials = value; }
        }

        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool receiveShadows { get; set; } = true;
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
        public int lightmapIndex { get; set; } = -1;

        public void GetPropertyBlock(MaterialPropertyBlock dest) { }
        public void SetPropertyBlock(MaterialPropertyBlock properties) { }
    }

    public class MaterialPropertyBlock
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        public void SetFloat(string name, float value) { m_Values[name] = value; }
        public void SetColor(string name, Color value) { m_Values[name] = value; }
        public void SetTexture(string name, Texture value) { m_Values[name] = value; }
        public void SetVector(string name, Vector4 value) { m_Values[name] = value; }
        public float GetFloat(string name) { return m_Values.TryGetValue(name, out object v) && v is float f ? f : 0f; }
        public void Clear() { m_Values.Clear(); }
        public bool isEmpty { get { return m_Values.Count == 0; } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform rootBone { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
        public bool updateWhenOffscreen { get; set; }
        public Bounds localBounds { get; set; }
        public float GetBlendShapeWeight(int index) { return 0f; }
        public void SetBlendShapeWeight(int index, float value) { }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        public Color[] colors { get; set; } = new Color[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Bounds bounds { get; set; }
        public int vertexCount { get { return vertices.Length; } }
        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; colors = new Color[0]; }
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
        public void MarkDynamic() { }
    }

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

        private Shader() { }

        /// <summary>A shader object for any name (the stand-in draws nothing).</summary>
        public static Shader Find(string name)
        {
            if (name == null) return null;
            if (!s_Shaders.TryGetValue(name, out Shader s) || s.m_Destroyed)
            {
                s = new Shader { name = name };
                s_Shaders[name] = s;
            }
            return s;
        }

        public static int PropertyToID(string name) { return name == null ? 0 : name.GetHashCode(); }
        public static void SetGlobalFloat(string name, float value) { }
        public static void SetGlobalColor(string name, Color value) { }
        public static void SetGlobalTexture(string name, Texture value) { }
        public static void SetGlobalVector(string name, Vector4 value) { }
        public bool isSupported { get { return true; } }
        public int renderQueue { get { return 2000; } }
        public int maximumLOD { get; set; }
    }

    /// <summary>A material: its properties are kept in dictionaries (set then get gives the value back).</summary>
    public class Material : Object
    {
        private Dictionary<string, object> m_Props = new Dictionary<string, object>();
        private HashSet<string> m_Keywords = new HashSet<string>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            if (source != null)
            {
                shader = source.shader;
                m_Props = new Dictionary<string, object>(source.m_Props);
                m_Keywords = new HashSet<string>(source.m_Keywords);
                renderQueue = source.renderQueue;
                name = source.name;
            }
        }

        public Material(string contents) { shader = Shader.Find("Standard"); }

        internal override Object CloneAsset()
        {
            Material m = (Material)base.CloneAsset();
            m.m_Props = new Dictionary<string, object>(m_Props);
            m.m_Keywords = new HashSet<string>(m_Keywords);
            return m;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public string[] shaderKeywords { get { return new List<string>(m_Keywords).ToArray(); } set { m_Keywords = new HashSet<string>(value ?? new string[0]); } }
        public int passCount { get { return 1; } }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        private T Get<T>(string name, T def) { return name != null && m_Props.TryGetValue(name, out object v) && v is T t ? t : def; }
        private void Set(string name, object value) { if (name != null) m_Props[name] = value; }

        public bool HasProperty(string name) { return name != null && m_Props.ContainsKey(name); }
        public bool HasProperty(int nameID) { return false; }
        public void SetFloat(string name, float value) { Set(name, value); }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetInt(string name, int value) { Set(name, (float)value); }
        public int GetInt(string name) { return (int)Get(name, 0f); }
        public void SetColor(string name, Color value) { Set(name, value); }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetVector(string name, Vector4 value) { Set(name, value); }
        public Vector4 GetVector(string name) { return Get(name, Vector4.zero); }
        public void SetTexture(string name, Texture value) { Set(name, value); }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetMatrix(string name, Matrix4x4 value) { Set(name, value); }
        public Matrix4x4 GetMatrix(string name) { return Get(name, Matrix4x4.identity); }
        public void SetTextureOffset(string name, Vector2 value) { Set(name + "_ST_offset", value); }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_ST_offset", Vector2.zero); }
        public void SetTextureScale(string name, Vector2 value) { Set(name + "_ST_scale", value); }
        public Vector2 GetTextureScale(string name) { return Get(name + "_ST_scale", Vector2.one); }
        public void EnableKeyword(string keyword) { m_Keywords.Add(keyword); }
        public void DisableKeyword(string keyword) { m_Keywords.Remove(keyword); }
        public bool IsKeywordEnabled(string keyword) { return m_Keywords.Contains(keyword); }
        public void CopyPropertiesFromMaterial(Material mat) { if (mat != null) m_Props = new Dictionary<string, object>(mat.m_Props); }
        public bool SetPass(int pass) { return true; }
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
        public float mipMapBias { get; set; }
        public Vector2 texelSize { get { return new Vector2(m_Width == 0 ? 0f : 1f / m_Width, m_Height == 0 ? 0f : 1f / m_Height); } }
        public IntPtr GetNativeTexturePtr() { return IntPtr.Zero; }
    }

    /// <summary>Pixels are kept (blank textures are white); LoadImage reads the size of PNG and JPEG data.</summary>
    public class Texture2D : Texture
    {
        private Color32[] m_Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            format = textureFormat;
            Resize(width, height);
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear) : this(width, height, textureFormat, mipChain) { }

        public TextureFormat format { get; private set; }
        public int mipmapCount { get { return 1; } }
        public bool alphaIsTransparency { get; set; }

        public static Texture2D whiteTexture { get { return new Texture2D(4, 4) { name = "white" }; } }
        public static Texture2D blackTexture { get { Texture2D t = new Texture2D(4, 4) { name = "black" }; t.SetAll(new Color32(0, 0, 0, 255)); return t; } }

        private void SetAll(Color32 c) { for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = c; }

        public bool Resize(int width, int height)
        {
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            m_Pixels = new Color32[m_Width * m_Height];
            SetAll(new Color32(255, 255, 255, 255));
            return true;
        }

        public bool Resize(int width, int height, TextureFormat format, bool hasMipMap) { this.format = format; return Resize(width, height); }

        public Color GetPixel(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0) return Color.clear;
            x = Mathf.Clamp(x, 0, m_Width - 1);
            y = Mathf.Clamp(y, 0, m_Height - 1);
            return m_Pixels[y * m_Width + x];
        }

        public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * m_Width), (int)(v * m_Height)); }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            m_Pixels[y * m_Width + x] = color;
        }

        public Color[] GetPixels()
        {
            Color[] r = new Color[m_Pixels.Length];
            for (int i = 0; i < r.Length; i++) r[i] = m_Pixels[i];
            return r;
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = GetPixel(x + i, y + j);
            return r;
        }

        public void SetPixels(Color[] colors)
        {
            for (int i = 0; i < colors.Length && i < m_Pixels.Length; i++) m_Pixels[i] = colors[i];
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                    if (j * blockWidth + i < colors.Length) SetPixel(x + i, y + j, colors[j * blockWidth + i]);
        }

        public Color32[] GetPixels32() { return (Color32[])m_Pixels.Clone(); }

        public void SetPixels32(Color32[] colors)
        {
            for (int i = 0; i < colors.Length && i < m_Pixels.Length; i++) m_Pixels[i] = colors[i];
        }

        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
        public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
        public void Compress(bool highQuality) { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
        public byte[] GetRawTextureData() { return new byte[m_Pixels.Length * 4]; }
        public void LoadRawTextureData(byte[] data) { }

        /// <summary>Reads the image size from PNG or JPEG bytes (pixels stay blank).</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47)
            {
                int w = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                int h = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                Resize(w, h);
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    byte marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        int h = (data[i + 5] << 8) | data[i + 6];
                        int w = (data[i + 7] << 8) | data[i + 8];
                        Resize(w, h);
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }

        public bool LoadImage(byte[] data, bool markNonReadable) { return LoadImage(data); }

        /// <summary>PNG bytes of the texture's size (blank image data).</summary>
        public byte[] EncodeToPNG()
        {
            byte[] header = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52,
                (byte)(m_Width >> 24), (byte)(m_Width >> 16), (byte)(m_Width >> 8), (byte)m_Width,
                (byte)(m_Height >> 24), (byte)(m_Height >> 16), (byte)(m_Height >> 8), (byte)m_Height, 8, 6, 0, 0, 0, 0, 0, 0, 0 };
            return header;
        }

        public byte[] EncodeToJPG() { return EncodeToPNG(); }
        public byte[] EncodeToJPG(int quality) { return EncodeToPNG(); }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth) { this.format = format; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format, RenderTextureReadWrite readWrite) : this(width, height, depth) { this.format = format; }

        public static RenderTexture active { get; set; }
        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public int antiAliasing { get; set; } = 1;
        public bool useMipMap { get; set; }
        public bool generateMips { get; set; } = true;
        public bool autoGenerateMips { get { return generateMips; } set { generateMips = value; } }
        public bool enableRandomWrite { get; set; }
        public bool IsCreated() { return m_Created; }
        private bool m_Created;
        public bool Create() { m_Created = true; return true; }
        public void Release() { m_Created = false; }
        public void DiscardContents() { }

        public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format) { return new RenderTexture(width, height, depthBuffer, format); }
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    /// <summary>A camera feed that never delivers frames (no device).</summary>
    public sealed class WebCamTexture : Texture
    {
        public WebCamTexture() { m_Width = 16; m_Height = 16; }
        public WebCamTexture(int requestedWidth, int requestedHeight) { m_Width = requestedWidth; m_Height = requestedHeight; }
        public WebCamTexture(string deviceName) : this() { this.deviceName = deviceName; }
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight) : this(requestedWidth, requestedHeight) { this.deviceName = deviceName; }
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS) : this(requestedWidth, requestedHeight) { this.deviceName = deviceName; }

        public static WebCamDevice[] devices { get { return new WebCamDevice[0]; } }
        public string deviceName { get; set; }
        public bool isPlaying { get; private set; }
        public bool didUpdateThisFrame { get { return false; } }
        public int videoRotationAngle { get { return 0; } }
        public bool videoVerticallyMirrored { get { return false; } }
        public float requestedFPS { get; set; }
        public int requestedWidth { get; set; }
        public int requestedHeight { get; set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
        public Color32[] GetPixels32() { return new Color32[m_Width * m_Height]; }
        public Color[] GetPixels() { return new Color[m_Width * m_Height]; }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
        public bool isFrontFacing { get; internal set; }
    }

    public sealed class Sprite : Object
    {
        private Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Rect textureRect { get { return rect; } }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Vector4 border { get; private set; }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f)); } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture == null ? "" : texture.name };
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            Sprite s = Create(texture, rect, pivot, pixelsPerUnit);
            s.border = border;
            return s;
        }
    }

    public enum SpriteMeshType { FullRect = 0, Tight = 1 }

    public sealed class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
        public Material material { get; set; }
        public bool dynamic { get { return true; } }
        public int fontSize { get { return 16; } }
        public int lineHeight { get { return 16; } }
        public static event Action<Font> textureRebuilt { add { } remove { } }
        public bool HasCharacter(char c) { return true; }
        public void RequestCharactersInTexture(string characters) { }
        public void RequestCharactersInTexture(string characters, int size) { }
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            info = new CharacterInfo { index = ch, advance = size / 2, glyphWidth = size / 2, glyphHeight = size, size = size, style = style };
            return true;
        }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size) { return GetCharacterInfo(ch, out info, size, FontStyle.Normal); }
        public bool GetCharacterInfo(char ch, out CharacterInfo info) { return GetCharacterInfo(ch, out info, fontSize, FontStyle.Normal); }
        public static string[] GetOSInstalledFontNames() { return new string[0]; }
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font(fontname); }
    }

    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

    public struct CharacterInfo
    {
        public int index;
        public int size;
        public FontStyle style;
        public int advance;
        public int glyphWidth;
        public int glyphHeight;
        public int minX { get { return 0; } }
        public int maxX { get { return glyphWidth; } }
        public int minY { get { return 0; } }
        public int maxY { get { return glyphHeight; } }
        public int bearing { get { return 0; } }
        public Vector2 uvBottomLeft { get { return Vector2.zero; } }
        public Vector2 uvBottomRight { get { return new Vector2(1f, 0f); } }
        public Vector2 uvTopLeft { get { return new Vector2(0f, 1f); } }
        public Vector2 uvTopRight { get { return Vector2.one; } }
    }

    public static class QualitySettings
    {
        private static readonly string[] s_Names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        private static int s_Level = 3;

        public static string[] names { get { return (string[])s_Names.Clone(); } }
        public static int GetQualityLevel() { return s_Level; }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = Mathf.Clamp(index, 0, s_Names.Length - 1); }
        public static int vSyncCount { get; set; } = 1;
        public static int antiAliasing { get; set; }
        public static int pixelLightCount { get; set; } = 4;
        public static int masterTextureLimit { get; set; }
        public static float shadowDistance { get; set; } = 150f;
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode { Off = 0, On = 1, TwoSided = 2, ShadowsOnly = 3 }
}
