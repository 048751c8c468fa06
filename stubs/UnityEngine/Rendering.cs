// Stand-in for the Unity engine (rendering, cameras, lights, particles: they hold their values and draw nothing), written from the game's callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextureFormat
    {
        ARGB32 = 5,
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
    }

    public enum TextureWrapMode
    {
        Clamp = 1,
    }

    public enum FilterMode
    {
        Point = 0,
    }

    public class Shader : Object
    {
        /// <summary>
        /// Every name gives a new shader, even one that does not exist. Unity returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();

        public Shader shader;

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_properties = new Dictionary<string, object>(source.m_properties);
        }
        internal Material() { }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public bool HasProperty(string propertyName) { return m_properties.ContainsKey(propertyName); }
        public void SetColor(string propertyName, Color value) { m_properties[propertyName] = value; }
        public Color GetColor(string propertyName) { object v; return m_properties.TryGetValue(propertyName, out v) && v is Color ? (Color)v : Color.white; }
        public void SetTexture(string propertyName, Texture value) { m_properties[propertyName] = value; }
        public Texture GetTexture(string propertyName) { object v; return m_properties.TryGetValue(propertyName, out v) ? v as Texture : null; }
        public void SetFloat(string propertyName, float value) { m_properties[propertyName] = value; }
    }

    public class Texture : Object
    {
        internal int m_width;
        internal int m_height;

        public TextureWrapMode wrapMode;
        public FilterMode filterMode;

        public virtual int width { get { return m_width; } set { m_width = value; } }
        public virtual int height { get { return m_height; } set { m_height = value; } }
    }

    public class Texture2D : Texture
    {
        private Color[] m_pixels;

        public TextureFormat format = TextureFormat.ARGB32;

        public Texture2D(int width, int height)
        {
            m_width = width;
            m_height = height;
            m_pixels = new Color[width * height];
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }

        public static Texture2D whiteTexture
        {
            get
            {
                // A new 4x4 texture is made on every read, so two reads give different objects.
                // Unity hands back one shared built-in white texture.
                Texture2D t = new Texture2D(4, 4);
                t.SetPixels(Array.ConvertAll(new Color[16], c => Color.white), 0);
                return t;
            }
        }

        public Color GetPixel(int x, int y)
        {
            if (m_width == 0 || m_height == 0)
            {
                return Color.clear;
            }
            // Out-of-range coordinates are always clamped here. Unity clamps or repeats them
            // according to the texture's wrapMode.
            x = Mathf.Clamp(x, 0, m_width - 1);
            y = Mathf.Clamp(y, 0, m_height - 1);
            return m_pixels[y * m_width + x];
        }

        /// <summary>
        /// There is no filtering: the pixel at floor(u*width) is taken, so u 0.6 on a width of 4
        /// gives x 2, and u 1 clamps to the last column. Unity blends the four nearest pixels.
        /// </summary>
        public Color GetPixelBilinear(float u, float v) { return GetPixel((int)(u * m_width), (int)(v * m_height)); }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < m_width && y < m_height)
            {
                m_pixels[y * m_width + x] = color;
            }
        }

        public Color[] GetPixels(int miplevel) { return (Color[])m_pixels.Clone(); }
        public void SetPixels(Color[] colors, int miplevel) { Array.Copy(colors, m_pixels, Math.Min(colors.Length, m_pixels.Length)); }
        public void Apply() { }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public byte[] EncodeToPNG() { return new byte[0]; }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth) { m_width = width; m_height = height; }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { m_width = width; m_height = height; }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public int[] triangles = new int[0];

        public int vertexCount { get { return vertices.Length; } }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Renderer : Component
    {
        [SerializeField]
        private Material[] m_materials = new Material[0];

        public bool enabled = true;

        public Material material
        {
            // The getter returns the shared first material. Unity's renderer.material gives this
            // renderer its own copy. The same difference applies to materials and sharedMaterials,
            // which are one array here.
            get { return m_materials.Length > 0 ? m_materials[0] : null; }
            set { m_materials = new Material[] { value }; }
        }

        public Material[] materials { get { return m_materials; } set { m_materials = value; } }
        public Material[] sharedMaterials { get { return m_materials; } set { m_materials = value; } }
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Transform[] bones = new Transform[0];
    }

    public class TrailRenderer : Renderer
    {
    }

    public class Projector : Behaviour
    {
        public Material material;
        public float farClipPlane = 100f;
        public float orthoGraphicSize = 10f;
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        Depth = 3,
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float farClipPlane = 1000f;
        public float depth;
        public int cullingMask = -1;
        public bool orthographic;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        public Color backgroundColor = Color.black;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public RenderTexture targetTexture;

        /// <summary>
        /// All projections use a fixed 16:9 aspect. Unity takes a camera's aspect from its pixel
        /// rectangle, so on other screen shapes the results differ.
        /// </summary>
        private const float Aspect = 16f / 9f;

        public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.s_objects)
                {
                    Camera c = go.tag == "MainCamera" && go.activeInHierarchy ? go.GetComponent<Camera>() : null;
                    if (c != null && c.enabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        private Rect PixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }

        // A viewport point (0..1) of a world point, through the camera's own projection.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = transform.InverseTransformPoint(position);
            if (orthographic)
            {
                float h = orthographicSize;
                return new Vector3(p.x / (h * Aspect) * 0.5f + 0.5f, p.y / h * 0.5f + 0.5f, p.z);
            }
            float t = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = p.z != 0f ? p.z : 1e-5f;
            return new Vector3(p.x / (z * t * Aspect) * 0.5f + 0.5f, p.y / (z * t) * 0.5f + 0.5f, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            Rect r = PixelRect;
            return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Rect r = PixelRect;
            Vector3 v = new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
            float h = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return transform.TransformPoint(new Vector3((v.x - 0.5f) * 2f * h * Aspect, (v.y - 0.5f) * 2f * h, v.z));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 near = ScreenToWorldPoint(new Vector3(position.x, position.y, 0.3f));
            Vector3 origin = orthographic ? near : transform.position;
            return new Ray(origin, orthographic ? transform.forward : near - origin);
        }
    }

    public class GUITexture : Behaviour
    {
        public Color color = Color.gray;
        public Rect pixelInset;
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public struct LOD
    {
        /// <summary>
        /// The arguments are dropped here. Unity's LOD keeps them in screenRelativeTransitionHeight
        /// and renderers.
        /// </summary>
        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
        }
    }

    public class LODGroup : Component
    {
        [SerializeField]
        private LOD[] m_lods = new LOD[0];

        public float size = 1f;

        public void SetLODS(LOD[] lods) { m_lods = lods; }
        public void RecalculateBounds() { }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float minSize = 0.1f;
        public float maxSize = 0.1f;
        public float maxEnergy = 3f;
        public float minEmission = 50f;
        public float maxEmission = 50f;
        public Vector3 worldVelocity;

        public void Emit() { }
        public void Emit(int count) { }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public static class RenderSettings
    {
        public static Color ambientLight;
    }
}
