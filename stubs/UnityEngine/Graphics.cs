// Plain stand-in of the Unity engine: the engine is a host program and is not rebuilt; it renders nothing.
using System;
namespace UnityEngine
{
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, PVRTC_RGBA4 = 33 }
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader here; Unity gives null for an unknown name.
        /// </summary>
        public static Shader Find(string n) { return new Shader { name = n }; }
    }

    public class Material : Object
    {
        public Shader shader; public Color color = Color.white; public Texture mainTexture;
        public Vector2 mainTextureOffset, mainTextureScale = Vector2.one; public int renderQueue;
        public Material(Shader s) { shader = s; }
        /// <summary>
        /// Copies only shader, color and main texture; Unity copies every property, including
        /// renderQueue and the texture offset and scale.
        /// </summary>
        public Material(Material m) { shader = m.shader; color = m.color; mainTexture = m.mainTexture; }
        /// <summary>
        /// The property name is ignored: every texture goes to mainTexture, SetColor always writes
        /// color and SetFloat stores nothing.
        /// </summary>
        public void SetTexture(string n, Texture t) { mainTexture = t; }
        public void SetColor(string n, Color c) { color = c; }
        public void SetFloat(string n, float v) { }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode; public TextureWrapMode wrapMode; public int anisoLevel;
    }

    public class Texture2D : Texture
    {
        Color32[] px;
        public TextureFormat format;
        public Texture2D(int w, int h) : this(w, h, TextureFormat.RGBA32, false) { }
        public Texture2D(int w, int h, TextureFormat f, bool mip) { width = w; height = h; format = f; px = new Color32[w * h]; }
        public bool Resize(int w, int h) { width = w; height = h; px = new Color32[w * h]; return true; }
        public bool Resize(int w, int h, TextureFormat f, bool mip) { format = f; return Resize(w, h); }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) px[y * width + x] = c; }
        /// <summary>
        /// Out-of-range coordinates give Color.clear here; Unity clamps or repeats them according
        /// to the wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) { return x >= 0 && y >= 0 && x < width && y < height ? (Color)px[y * width + x] : Color.clear; }
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f; int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y); float fx = x - x0, fy = y - y0;
            Func<int, int, Color> at = (i, j) => GetPixel(Math.Clamp(i, 0, width - 1), Math.Clamp(j, 0, height - 1));
            return Color.Lerp(Color.Lerp(at(x0, y0), at(x0 + 1, y0), fx), Color.Lerp(at(x0, y0 + 1), at(x0 + 1, y0 + 1), fx), fy);
        }
        public void SetPixels(Color[] c) { for (int i = 0; i < c.Length && i < px.Length; i++) px[i] = c[i]; }
        public Color[] GetPixels() { Color[] c = new Color[px.Length]; for (int i = 0; i < c.Length; i++) c[i] = px[i]; return c; }
        public void SetPixels32(Color32[] c) { Array.Copy(c, px, Math.Min(c.Length, px.Length)); }
        public Color32[] GetPixels32() { return (Color32[])px.Clone(); }
        public void Apply() { }
        public void Apply(bool mip) { }
        public void Apply(bool mip, bool noLongerReadable) { }
        /// <summary>
        /// Reads only width and height from a PNG or JPEG header and resizes to blank pixels; Unity
        /// decodes the image.
        /// </summary>
        public bool LoadImage(byte[] d)
        {
            int w = 0, h = 0;
            if (d == null || d.Length < 24) return false;
            if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G') { w = d[16] << 24 | d[17] << 16 | d[18] << 8 | d[19]; h = d[20] << 24 | d[21] << 16 | d[22] << 8 | d[23]; }
            else if (d[0] == 0xFF && d[1] == 0xD8)
            {
                for (int i = 2; i + 9 < d.Length;)
                {
                    if (d[i] != 0xFF) { i++; continue; }
                    int m = d[i + 1];
                    if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) { h = d[i + 5] << 8 | d[i + 6]; w = d[i + 7] << 8 | d[i + 8]; break; }
                    if (m == 0xD8 || m == 0x01 || (m >= 0xD0 && m <= 0xD7) || m == 0xFF) { i += m == 0xFF ? 1 : 2; continue; }
                    i += 2 + (d[i + 2] << 8 | d[i + 3]);
                }
            }
            if (w <= 0 || h <= 0) return false;
            Resize(w, h); return true;
        }
        /// <summary>
        /// Empty here; Unity returns the encoded PNG bytes.
        /// </summary>
        public byte[] EncodeToPNG() { return new byte[0]; }
    }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTexture(int w, int h, int d) { width = w; height = h; depth = d; }
        public bool Create() { return true; }
        public void Release() { }
        public static RenderTexture active;
    }

    public class WebCamTexture : Texture
    {
        public string deviceName; public bool isPlaying, didUpdateThisFrame;
        public WebCamTexture() { width = 640; height = 480; }
        public WebCamTexture(string n) : this() { deviceName = n; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Always blank pixels, since no camera is opened.
        /// </summary>
        public Color32[] GetPixels32() { return new Color32[width * height]; }
    }

    public class Font : Object
    {
        public Material material; public int fontSize = 16;
        public Font() { }
        public Font(string n) { name = n; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0], uv2 = new Vector2[0];
        public Color[] colors = new Color[0];
        public Color32[] colors32 = new Color32[0];
        public int[] triangles = new int[0];
        public Bounds bounds;
        public int vertexCount { get { return vertices.Length; } }
        public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; colors32 = new Color32[0]; triangles = new int[0]; bounds = new Bounds(); }
        public void RecalculateBounds()
        {
            if (vertices.Length == 0) { bounds = new Bounds(); return; }
            Bounds b = new Bounds(vertices[0], Vector3.zero); foreach (Vector3 v in vertices) b.Encapsulate(v); bounds = b;
        }
        /// <summary>
        /// Every normal becomes Vector3.back; Unity computes normals from the triangles.
        /// </summary>
        public void RecalculateNormals() { normals = new Vector3[vertices.Length]; for (int i = 0; i < normals.Length; i++) normals[i] = Vector3.back; }
        public void Optimize() { }
        public void MarkDynamic() { }
    }

    public class MeshFilter : Component
    {
        Mesh m;
        /// <summary>
        /// Same object as sharedMesh; Unity's mesh getter gives this filter its own copy.
        /// </summary>
        public Mesh mesh { get { if (m == null) m = new Mesh(); return m; } set { m = value; } }
        public Mesh sharedMesh { get { return m; } set { m = value; } }
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled = true, castShadows, receiveShadows;
        public int sortingOrder;
        /// <summary>
        /// Same object as sharedMaterial; Unity's material getter gives this renderer its own copy.
        /// </summary>
        public Material material { get { return mat; } set { mat = value; } }
        public Material sharedMaterial { get { return mat; } set { mat = value; } }
        public Material[] materials { get { return mat == null ? new Material[0] : new[] { mat }; } set { mat = value != null && value.Length > 0 ? value[0] : null; } }
        public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
        public Bounds bounds { get { MeshFilter f = GetComponent<MeshFilter>(); return Collider.World(transform, f != null && f.sharedMesh != null ? f.sharedMesh.bounds : new Bounds()); } }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public int positionCount; public float startWidth, endWidth; public Color startColor, endColor; public bool useWorldSpace = true;
        public void SetVertexCount(int n) { positionCount = n; }
        /// <summary>
        /// Points are discarded here.
        /// </summary>
        public void SetPosition(int i, Vector3 p) { }
        public void SetWidth(float a, float b) { startWidth = a; endWidth = b; }
        public void SetColors(Color a, Color b) { startColor = a; endColor = b; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Falls back to Camera.current when no camera is tagged MainCamera; Unity gives null
        /// there.
        /// </summary>
        public static Camera main { get { foreach (GameObject g in Engine.objects) { Camera c = g.GetComponent<Camera>(); if (c != null && g.tag == "MainCamera") return c; } return current; } }
        public static Camera current;
        public bool orthographic;
        public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
        public int cullingMask = -1;
        public Color backgroundColor;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Rect rect = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture;
        Matrix4x4? proj;
        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
        public float pixelWidth { get { return pixelRect.width; } }
        public float pixelHeight { get { return pixelRect.height; } }
        public float aspect { get { return pixelWidth / pixelHeight; } }
        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (proj.HasValue) return proj.Value;
                Matrix4x4 m = new Matrix4x4(); float n = nearClipPlane, f = farClipPlane;
                if (orthographic)
                {
                    m[0, 0] = 1 / (orthographicSize * aspect); m[1, 1] = 1 / orthographicSize; m[2, 2] = -2 / (f - n); m[2, 3] = -(f + n) / (f - n); m[3, 3] = 1;
                }
                else
                {
                    float c = 1 / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
                    m[0, 0] = c / aspect; m[1, 1] = c; m[2, 2] = -(f + n) / (f - n); m[2, 3] = -2 * f * n / (f - n); m[3, 2] = -1;
                }
                return m;
            }
            set { proj = value; }
        }
        public void ResetProjectionMatrix() { proj = null; }
        public Matrix4x4 worldToCameraMatrix
        {
            get { Matrix4x4 flip = Matrix4x4.identity; flip[2, 2] = -1; return flip * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse; }
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 v = worldToCameraMatrix.MultiplyPoint(p); Vector3 c = projectionMatrix.MultiplyPoint(v);
            return new Vector3((c.x + 1) / 2, (c.y + 1) / 2, -v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p); Rect r = pixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Matrix4x4 inv = (projectionMatrix * worldToCameraMatrix).inverse;
            Vector3 ndc = new Vector3(2 * p.x - 1, 2 * p.y - 1, -1);
            Vector3 a = inv.MultiplyPoint(ndc); ndc.z = 1; Vector3 b = inv.MultiplyPoint(ndc);
            Vector3 dir = b - a; Vector3 fwd = transform.forward;
            float along = Vector3.Dot(dir, fwd), start = Vector3.Dot(a - transform.position, fwd);
            return along == 0 ? a : a + dir * ((p.z - start) / along);
        }
        public Vector3 ScreenToViewportPoint(Vector3 p) { Rect r = pixelRect; return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
        public Ray ViewportPointToRay(Vector3 p)
        {
            Vector3 a = ViewportToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), b = ViewportToWorldPoint(new Vector3(p.x, p.y, farClipPlane));
            return new Ray(a, b - a);
        }
        public Ray ScreenPointToRay(Vector3 p) { return ViewportPointToRay(ScreenToViewportPoint(p)); }
        public void Render() { }
    }

    public class Canvas : Behaviour { }
}
