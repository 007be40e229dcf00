// Part of the Unity engine stand-in: rendering types (cameras, renderers, materials, textures) keep state only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7 }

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

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float depth { get; set; }
        public float aspect { get { return pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight; } }
        public int cullingMask { get; set; } = -1;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public Rect pixelRect
        {
            get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }
        public int pixelWidth { get { return (int)(rect.width * Screen.width); } }
        public int pixelHeight { get { return (int)(rect.height * Screen.height); } }
        public RenderTexture targetTexture { get; set; }

        internal Matrix4x4 projectionMatrix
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
        }

        internal Matrix4x4 worldToCameraMatrix
        {
            get { return Matrix4x4.Scale(new Vector3(1f, 1f, -1f)) * transform.worldToLocalMatrix; }
        }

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
        private Material[] m_Materials = new Material[0];
        private bool m_Enabled = true;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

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

        public Material[] materials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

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
    }

    /// <summary>A material: its properties are kept in a dictionary (set then get gives the value back).</summary>
    public class Material : Object
    {
        private Dictionary<string, object> m_Props = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            if (source == null) return;
            shader = source.shader;
            m_Props = new Dictionary<string, object>(source.m_Props);
            renderQueue = source.renderQueue;
            name = source.name;
        }

        internal override Object CloneAsset()
        {
            Material m = (Material)base.CloneAsset();
            m.m_Props = new Dictionary<string, object>(m_Props);
            return m;
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        private T Get<T>(string name, T def) { return name != null && m_Props.TryGetValue(name, out object v) && v is T t ? t : def; }
        private void Set(string name, object value) { if (name != null) m_Props[name] = value; }

        /// <summary>True for a property that was set (the stand-in's shaders declare none of their own).</summary>
        public bool HasProperty(string name) { return name != null && m_Props.ContainsKey(name); }
        public void SetFloat(string name, float value) { Set(name, value); }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetColor(string name, Color value) { Set(name, value); }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetTexture(string name, Texture value) { Set(name, value); }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetTextureOffset(string name, Vector2 value) { Set(name + "#offset", value); }
        public Vector2 GetTextureOffset(string name) { return Get(name + "#offset", Vector2.zero); }
    }

    public class Texture : Object
    {
        internal int m_Width;
        internal int m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
        public int anisoLevel { get; set; } = 1;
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

        public TextureFormat format { get; private set; }

        internal void Resize(int width, int height)
        {
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            m_Pixels = new Color32[m_Width * m_Height];
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = new Color32(255, 255, 255, 255);
        }

        public Color GetPixel(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0) return Color.clear;
            x = Mathf.Clamp(x, 0, m_Width - 1);
            y = Mathf.Clamp(y, 0, m_Height - 1);
            return m_Pixels[y * m_Width + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
            m_Pixels[y * m_Width + x] = color;
        }

        public void Apply() { }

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
                        Resize((data[i + 7] << 8) | data[i + 8], (data[i + 5] << 8) | data[i + 6]);
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }

        /// <summary>The PNG signature and header of the texture's size (no image data is encoded).</summary>
        public byte[] EncodeToPNG()
        {
            return new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0, 0, 0, 13, 0x49, 0x48, 0x44, 0x52,
                (byte)(m_Width >> 24), (byte)(m_Width >> 16), (byte)(m_Width >> 8), (byte)m_Width,
                (byte)(m_Height >> 24), (byte)(m_Height >> 16), (byte)(m_Height >> 8), (byte)m_Height, 8, 6, 0, 0, 0, 0, 0, 0, 0 };
        }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
        }

        public int depth { get; set; }
        public int antiAliasing { get; set; } = 1;
        public bool generateMips { get; set; } = true;
        public bool enableRandomWrite { get; set; }
    }

    /// <summary>A camera feed that never delivers frames (the device has no camera).</summary>
    public sealed class WebCamTexture : Texture
    {
        public WebCamTexture() { m_Width = 16; m_Height = 16; }
        public WebCamTexture(int requestedWidth, int requestedHeight) { m_Width = requestedWidth; m_Height = requestedHeight; }
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight) : this(requestedWidth, requestedHeight) { }

        public static WebCamDevice[] devices { get { return new WebCamDevice[0]; } }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public struct WebCamDevice
    {
        public string name { get { return ""; } }
        public bool isFrontFacing { get { return false; } }
    }

    public sealed class Sprite : Object
    {
        private Sprite() { }

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture == null ? "" : texture.name };
        }
    }

    public static class QualitySettings
    {
        private static readonly string[] s_Names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        private static int s_Level = 3;

        public static string[] names { get { return (string[])s_Names.Clone(); } }
        public static int GetQualityLevel() { return s_Level; }
        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_Level = Mathf.Clamp(index, 0, s_Names.Length - 1); }
    }
}
