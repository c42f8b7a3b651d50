// Stand-in for Unity's assets and scene components: textures, audio, text assets, materials, meshes,
// renderers, colliders, the camera and Physics.Raycast. Art is a blank placeholder named after its path; audio that
// plays is printed.
using System;
using System.Linq;
using System.Text;
using UnityEngine.Hosting;

namespace UnityEngine
{
    public static class Placeholder
    {
        /// <summary>A blank (white) PNG picture of the given size.</summary>
        public static byte[] Png(int w, int h)
        {
            var raw = new byte[(w * 3 + 1) * h];
            for (int i = 0; i < raw.Length; i++) raw[i] = (byte)(i % (w * 3 + 1) == 0 ? 0 : 255);
            using (var ms = new System.IO.MemoryStream())
            {
                using (var z = new System.IO.Compression.ZLibStream(ms, System.IO.Compression.CompressionLevel.Fastest, true)) z.Write(raw, 0, raw.Length);
                var png = new System.IO.MemoryStream();
                png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
                void Chunk(string type, byte[] data)
                {
                    var t = System.Text.Encoding.ASCII.GetBytes(type);
                    png.Write(BE(data.Length), 0, 4);
                    png.Write(t, 0, 4);
                    png.Write(data, 0, data.Length);
                    png.Write(BE((int)Crc(t.Concat(data))), 0, 4);
                }
                Chunk("IHDR", BE(w).Concat(BE(h)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
                Chunk("IDAT", ms.ToArray());
                Chunk("IEND", new byte[0]);
                return png.ToArray();
            }
        }
        static byte[] BE(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
        static uint Crc(System.Collections.Generic.IEnumerable<byte> bytes)
        {
            uint c = 0xFFFFFFFF;
            foreach (var b in bytes) { c ^= b; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1; }
            return ~c;
        }

        /// <summary>A blank asset of the asked type, named after where the code looked it up.</summary>
        public static Object Make(Type type, string name)
        {
            if (type == typeof(GameObject)) return Engine.Prefab(name) ?? Engine.Asset(() => new GameObject(name));
            if (type == typeof(Object) || type == typeof(Texture)) type = typeof(Texture2D);
            var o = (Object)Activator.CreateInstance(type);
            o.name = name;
            return o;
        }
    }

    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureFormat { ARGB32 = 5, RGB24 = 3 }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture : Object
    {
        public int width = 64, height = 64;
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>Reads the size from PNG or JPEG bytes; the pixels themselves are not kept.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
                return true;
            }
            for (int i = 2; i + 8 < data.Length; i++)
                if (data[i] == 0xFF && (data[i + 1] == 0xC0 || data[i + 1] == 0xC2))
                {
                    height = data[i + 5] << 8 | data[i + 6];
                    width = data[i + 7] << 8 | data[i + 8];
                    return true;
                }
            return data[0] == 0xFF && data[1] == 0xD8;
        }
    }

    public class AudioClip : Object { public float length = 1; }

    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this(new byte[0]) { }
        public TextAsset(byte[] data) { this.data = data; }
        public string text { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
        public byte[] bytes { get { return data; } }
    }

    public class Font : Object { }
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader here, even one that does not exist; Unity's Shader.Find
        /// returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        readonly System.Collections.Generic.Dictionary<string, Texture> textures = new System.Collections.Generic.Dictionary<string, Texture>();
        public Shader shader;
        public Color color = Color.white;
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetTexture(string property, Texture t) { textures[property] = t; }
        /// <summary>
        /// An ID of 0 reads as _MainTex and any other is stored under its number as text, so it
        /// never reaches a texture set by property name; Unity maps an ID from Shader.PropertyToID
        /// to that same property.
        /// </summary>
        public void SetTexture(int nameID, Texture t) { SetTexture(nameID == 0 ? "_MainTex" : nameID.ToString(), t); }
        public Texture GetTexture(string property) { return textures.TryGetValue(property, out var t) ? t : null; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        /// <summary>
        /// A plain field here; in Unity, reading material first gives the renderer its own copy of
        /// the shared material.
        /// </summary>
        public Material material = new Material();
    }
    public class MeshRenderer : Renderer { }
    public class MeshFilter : Component { public Mesh mesh; }

    /// <summary>A mesh keeps its arrays; nothing is drawn.</summary>
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0];
        public int[] triangles = new int[0];
        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
        public void RecalculateBounds() { }
        public void RecalculateNormals() { }
    }

    /// <summary>The editor's scene-view drawing: not shown here.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        /// <summary>
        /// Colliders other than boxes get zero-size bounds at the object's position here, so a ray
        /// meets them only through that point; Unity gives each its shape's real bounds.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        public override Bounds bounds
        {
            get
            {
                var s = Vector3.Scale(size, transform.lossyScale);
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    /// <summary>An orthographic camera whose screen maps linearly onto the world around its position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 1;
        public bool orthographic = true;
        public static Camera main
        {
            get
            {
                return Engine.Live().Where(g => g.activeInHierarchy && g.tag == "MainCamera")
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }
        float Unit { get { return 2 * orthographicSize / Screen.height; } }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            // Camera rotation is ignored and p.z is simply added to the camera's z, whereas Unity
            // applies the camera's rotation and, for a perspective camera, its projection.
            return new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / Unit + Screen.width / 2f, (p.y - c.y) / Unit + Screen.height / 2f, p.z - c.z);
        }
    }

    public static class Physics
    {
        /// <summary>Hits the nearest enabled, active box collider whose world bounds the ray crosses.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity, int layerMask = -1)
        {
            hit = new RaycastHit { distance = float.PositiveInfinity };
            // The default mask of -1 also takes the Ignore Raycast layer, which Unity's default
            // mask leaves out.
            foreach (var c in Engine.Live().Where(g => g.activeInHierarchy && (layerMask & 1 << g.layer) != 0).SelectMany(g => g.GetComponents<Collider>()))
            {
                if (!c.enabled) continue;
                var b = c.bounds;
                float near = 0, far = distance;
                bool miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i], lo = b.min[i], hi = b.max[i];
                    if (Math.Abs(d) < 1e-6f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                // A ray starting inside a box hits it at distance 0 here, where Unity reports no
                // hit; only collider, distance and point are set, so normal stays zero.
                if (!miss && near < hit.distance) hit = new RaycastHit { collider = c, distance = near, point = ray.GetPoint(near) };
            }
            return hit.collider != null;
        }
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity, -1); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { return Raycast(new Ray(origin, direction), out hit, distance, -1); }
    }

    /// <summary>3D text; its new text is printed like a label's.</summary>
    public class TextMesh : Component
    {
        [SerializeField] string mText = "";
        public string text
        {
            get { return mText; }
            set { if (value == mText) return; mText = value ?? ""; if (gameObject.live) Engine.Print("label", Engine.PathOf(gameObject) + ": " + mText); }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
        /// <summary>
        /// Returns true even for a clip name the object lacks; Unity's Animation.Play returns false
        /// then.
        /// </summary>
        public bool Play(string clip) { isPlaying = true; return true; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, mute, playOnAwake = true;
        bool playing;
        float until;
        /// <summary>A clip plays for its length (a placeholder clip lasts a second), or on while it loops.</summary>
        public bool isPlaying { get { return playing && (loop || Engine.Now < until); } }
        void Awake() { if (playOnAwake && clip != null) Play(); }
        public void Play()
        {
            playing = true;
            until = Engine.Now + (clip == null ? 0 : clip.length);
            if (clip != null && !mute) Engine.Print("audio", clip.name + (loop ? " (loop)" : ""));
        }
        public void Stop() { playing = false; }
    }
}
