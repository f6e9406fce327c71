// Stand-in for Unity's built-in components and assets: plain data holders; what only draws or plays does nothing.
using System;

namespace UnityEngine
{
    static class Builtin
    {
        internal static bool Is(Type t) => typeof(Component).IsAssignableFrom(t) && !typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(Transform);
    }

    public struct Vector4
    {
        public float x, y, z, w;
        public Vector4(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static implicit operator Color(Vector4 v) => new Color(v.x, v.y, v.z, v.w);
        public static implicit operator Vector4(Color c) => new Vector4(c.r, c.g, c.b, c.a);
        public static Vector4 operator *(Vector4 v, float d) => new Vector4(v.x * d, v.y * d, v.z * d, v.w * d);
    }

    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public int width, height;
        Color[] pixels;
        public Texture2D() : this(1, 1) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        Color[] Pixels => pixels ?? (pixels = new Color[width * height]);
        bool Inside(int x, int y) => x >= 0 && y >= 0 && x < width && y < height;
        /// <summary>
        /// A coordinate outside the texture gives a zero colour here, unlike Unity, which clamps or
        /// repeats it according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y) => Inside(x, y) ? Pixels[y * width + x] : default;
        public void SetPixel(int x, int y, Color c) { if (Inside(x, y)) Pixels[y * width + x] = c; }
        public void SetPixels(int x, int y, int w, int h, Color[] colors) { for (int j = 0; j < h; j++) for (int i = 0; i < w; i++) SetPixel(x + i, y + j, colors[j * w + i]); }
        public void Apply() { }
    }
    public class Mesh : Object { }
    public class AudioClip : Object { public float length; }

    public class Material : Object
    {
        public Color color = Color.white;
        // Missing art: a blank texture.
        public Texture mainTexture = new Texture2D(768, 768);
        public Vector2 mainTextureOffset;
        /// <summary>
        /// Only _Color is stored, and GetColor returns that colour for any property name, unlike
        /// Unity, where each named colour property is kept separately.
        /// </summary>
        public void SetColor(string property, Color c) { if (property == "_Color") color = c; }
        public Color GetColor(string property) => color;
        public void SetTexture(string property, Texture t) => mainTexture = t;
        public void SetTextureOffset(string property, Vector2 offset) => mainTextureOffset = offset;
    }

    public class Renderer : Component
    {
        Material mat;
        public bool enabled = true;
        public Material material { get => mat ?? (mat = new Material()); set => mat = value; }
        public Material[] materials { get => new[] { material }; set => mat = value.Length > 0 ? value[0] : null; }
        /// <summary>
        /// Here the bounds are the object's position and world scale, not the extent of its mesh as
        /// in Unity.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public float characterSize = 1f;
    }

    public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, time;
        public bool loop, isPlaying;
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        /// <summary>
        /// These calls play nothing and leave isPlaying as it was; Unity plays the clip.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
        public void PlayOneShot(AudioClip c, float volumeScale) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public float startSize = 1f, emissionRate;
        public bool isPlaying = true, loop = true;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Emit(int count) { }
    }

    public struct Particle { public Vector3 position; }
    public class ParticleEmitter : Component
    {
        public Particle[] particles = new Particle[0];
        public bool enabled = true;
        public float minSize, maxSize;
        public void Emit(int count) { }
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[2];
        public void SetVertexCount(int count) => Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 p) { if (index < positions.Length) positions[index] = p; }
        public void SetWidth(float start, float end) { }
    }

    public enum LightShadows { None, Hard, Soft }
    public enum LightRenderMode { Auto, ForcePixel, ForceVertex }
    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f, range = 10f;
        public LightShadows shadows;
        public LightRenderMode renderMode;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }
    public class MeshCollider : Collider { }

    public class Rigidbody : Component { }

    public class Animation : Behaviour
    {
        public string playing;
        public bool Play() => true;
        public bool Play(string name) { playing = name; return true; }
        public void Stop() => playing = null;
        public void Stop(string name) { if (playing == name) playing = null; }
    }
}

namespace UnityEngine
{
    public class Collision
    {
        public GameObject gameObject;
    }
}
