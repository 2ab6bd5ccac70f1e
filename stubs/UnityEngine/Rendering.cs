// Stand-in for the Unity engine: camera, renderers, particles, animator, audio and immediate GUI.
// Nothing is drawn or heard; the state is kept for code and tests to read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }

        /// <summary>Through the orthographic view onto a Screen.width by Screen.height screen.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            // This stub always projects orthographically onto Screen.width by Screen.height and
            // ignores the camera's rotation, whereas Unity uses the camera's own projection,
            // perspective or orthographic, and its full transform.
            float halfHeight = orthographicSize, halfWidth = halfHeight * Screen.width / Screen.height;
            return new Vector3((position.x - c.x) / (2 * halfWidth) * Screen.width + Screen.width / 2f,
                (position.y - c.y) / (2 * halfHeight) * Screen.height + Screen.height / 2f, position.z - c.z);
        }
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Color color = Color.white;
        public Material() { name = "Material"; }
        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) { return floats.TryGetValue(propertyName, out float v) ? v : 0f; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero; }

        internal override Object Clone()
        {
            var m = (Material)base.Clone();
            m.floats = new Dictionary<string, float>(floats);
            m.offsets = new Dictionary<string, Vector2>(offsets);
            return m;
        }
    }

    public class Sprite : Object
    {
        internal Vector2 size;
        /// <summary>A blank placeholder of the given size in world units.</summary>
        public Sprite(string name, float width, float height) { this.name = name; size = new Vector2(width, height); }
    }

    public class Renderer : Behaviour
    {
        Material shared;
        bool instanced;
        public string sortingLayerName = "Default";
        public int sortingOrder;

        public Material sharedMaterial { get { return shared; } set { shared = value; instanced = false; } }

        /// <summary>This renderer's own copy of its material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (!instanced) { shared = shared == null ? new Material() : Object.Instantiate(shared); instanced = true; }
                return shared;
            }
            set { shared = value; instanced = true; }
        }

        /// <summary>
        /// A zero-size box at the transform's position in this stub, unlike Unity, which gives the
        /// world-space box around the rendered geometry.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        public override Bounds bounds
        {
            get
            {
                Vector2 size = sprite == null ? Vector2.zero : sprite.size;
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(size.x * Mathf.Abs(s.x), size.y * Mathf.Abs(s.y), 0));
            }
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }
    }

    public class MeshFilter : Component
    {
        /// <summary>
        /// A plain field here, possibly null; in Unity the mesh getter gives this filter its own
        /// copy of the shared mesh, or a new one when none is set.
        /// </summary>
        public Mesh mesh;
    }

    public class MeshRenderer : Renderer
    {
        public override Bounds bounds
        {
            get
            {
                MeshFilter mf = GetComponent<MeshFilter>();
                if (mf == null || mf.mesh == null || mf.mesh.vertices.Length == 0) return base.bounds;
                Vector3[] w = mf.mesh.vertices.Select(v => transform.TransformPoint(v)).ToArray();
                var min = new Vector3(w.Min(v => v.x), w.Min(v => v.y), w.Min(v => v.z));
                var max = new Vector3(w.Max(v => v.x), w.Max(v => v.y), w.Max(v => v.z));
                return new Bounds((min + max) / 2f, max - min);
            }
        }
    }

    public class LineRenderer : Renderer
    {
        public Color startColor = Color.white, endColor = Color.white;
        public float startWidth = 1f, endWidth = 1f;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    [RequireComponent(typeof(ParticleSystemRenderer))]
    public class ParticleSystem : Component
    {
        bool playing;
        internal bool emitting = true;
        public float duration = 5f;
        public int particleCount { get; private set; }
        public bool isPlaying { get { return playing; } }
        /// <summary>
        /// Play and Stop only set a flag and particleCount only grows through Emit, whereas Unity
        /// simulates particles and removes them when their lifetime ends.
        /// </summary>
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        public void Emit(int count) { particleCount += count; }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
        }
    }

    public class ParticleSystemRenderer : Renderer { }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetTrigger(string name) { triggers.Add(name); }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        internal AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        internal float startedAt = float.MaxValue;
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        /// <summary>True from the start of play until the clip has run out, or for ever when looping.</summary>
        public bool isPlaying
        {
            get { return clip != null && Time.unscaledTime >= startedAt && (loop || Time.unscaledTime < startedAt + clip.length); }
        }

        public void Play() { PlayDelayed(0f); }
        public void PlayDelayed(float delay) { startedAt = Time.unscaledTime + delay; }
        public void Stop() { startedAt = float.MaxValue; }
    }

    public static class GUI
    {
        internal static readonly List<string> labels = new List<string>();
        /// <summary>
        /// Only records the text, ignoring the position; Unity draws it, and only inside OnGUI.
        /// </summary>
        public static void Label(Rect position, string text) { labels.Add(text); }
    }
}
