// Stand-in for the Unity engine (UnityEngine): Camera, rendering, audio, effects and 2D colliders as plain value holders. Not the engine; only what the game's scripts call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] float m_OrthographicSize = 5f;
        public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }

        public static Camera main
        {
            get
            {
                foreach (GameObject g in Engine.objects)
                    if (g.activeInHierarchy && g.tag == "MainCamera")
                        foreach (Component c in g.components) if (c is Camera cam && cam.enabled) return cam;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = Screen.height, w = Screen.width, size = m_OrthographicSize;
            Vector3 c = transform.position;
            // Every camera is treated as orthographic and unrotated, looking along +z. Unity
            // applies the camera's real projection and transform, so a perspective or rotated
            // camera maps points differently there.
            return new Vector3(c.x + (p.x / w - 0.5f) * 2f * size * (w / h), c.y + (p.y / h - 0.5f) * 2f * size, c.z + p.z);
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader carrying that name, while Unity returns null for a shader it
        /// can't find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; color = source.color; name = source.name;
            foreach (KeyValuePair<string, Texture> kv in source.textures) textures[kv.Key] = kv.Value;
        }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetTexture(string propertyName, Texture value) => textures[propertyName] = value;
        public Texture GetTexture(string propertyName) => textures.TryGetValue(propertyName, out Texture t) ? t : null;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
        public Vector2[] vertices { get; set; } = { new Vector2(-0.5f, -0.5f), new Vector2(-0.5f, 0.5f), new Vector2(0.5f, 0.5f), new Vector2(0.5f, -0.5f) };
        public ushort[] triangles { get; set; } = { 0, 1, 2, 2, 3, 0 };
        public Vector2[] uv { get; set; } = { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material m_Material;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        /// <summary>
        /// This returns the shared material itself. Unity's material getter makes a per-renderer
        /// copy on first access.
        /// </summary>
        public Material material { get => m_Material; set => m_Material = value; }
        public Material sharedMaterial { get => m_Material; set => m_Material = value; }
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class MeshFilter : Component
    {
        [SerializeField] Mesh m_Mesh;
        public Mesh sharedMesh { get => m_Mesh; set => m_Mesh = value; }
        /// <summary>
        /// The shared mesh is returned, and a new one is made only when none is set. Unity's mesh
        /// getter copies the shared mesh on first access.
        /// </summary>
        public Mesh mesh { get => m_Mesh ?? (m_Mesh = new Mesh()); set => m_Mesh = value; }
    }

    public class TextMesh : Component
    {
        [SerializeField] string m_Text = "";
        public string text { get => m_Text; set => m_Text = value; }
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = value; }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        bool playing;
        double startTime;
        /// <summary>A clip plays for its length, a looping one until stopped (in unscaled time).</summary>
        public bool isPlaying => playing && (m_Loop || m_Clip == null || Engine.unscaledTime - startTime < m_Clip.length);
        /// <summary>The clip last started by Play or PlayOneShot (stand-in, for reading).</summary>
        public AudioClip lastPlayed { get; private set; }
        public void Play() { playing = true; startTime = Engine.unscaledTime; lastPlayed = m_Clip; }
        public void Stop() => playing = false;
        public void PlayOneShot(AudioClip clip) => lastPlayed = clip;
        public void PlayOneShot(AudioClip clip, float volumeScale) => lastPlayed = clip;
    }

    public class ParticleSystem : Component
    {
        /// <summary>A blank placeholder system plays for this long (scaled time), then stops.</summary>
        public const float Duration = 1f;
        bool playing;
        double startTime;
        public bool isPlaying => playing && Engine.time - startTime < Duration;
        public void Play() { playing = true; startTime = Engine.time; }
        public void Stop() => playing = false;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();
        public void SetTrigger(string name) => triggers.Add(name);
        public void ResetTrigger(string name) => triggers.Remove(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool b) && b;
        /// <summary>Stand-in only (plays a controller's part): true if the trigger is set, and clears it.</summary>
        public bool ConsumeTrigger(string name) => triggers.Remove(name);
    }

    public class Collider2D : Behaviour
    {
        [SerializeField] bool m_IsTrigger;
        public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    public class BoxCollider2D : Collider2D
    {
        [SerializeField] Vector2 m_Offset;
        [SerializeField] Vector2 m_Size = Vector2.one;
        public Vector2 offset { get => m_Offset; set => m_Offset = value; }
        public Vector2 size { get => m_Size; set => m_Size = value; }
        public override Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 c = transform.position + new Vector3(m_Offset.x * s.x, m_Offset.y * s.y, 0f);
                // Rotation is ignored, so a rotated box keeps its unrotated extent. Unity's bounds
                // enclose the rotated shape.
                return new Bounds(c, new Vector3(System.Math.Abs(m_Size.x * s.x), System.Math.Abs(m_Size.y * s.y), 0f));
            }
        }
    }
}
