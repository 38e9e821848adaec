// Stand-in for the Unity engine (no Unity runs here): the components and assets the game's scripts use,
// with plain placeholder content (no rendering, no sound output).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // Orthographic: the screen centre is on the camera's x and y, at a fixed number of pixels per world unit.
    public class Camera : Behaviour
    {
        public const float PixelsPerUnit = 60;
        public float depth;

        public static Camera main => Engine.MainCamera();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y + (p.y - Screen.height / 2f) / PixelsPerUnit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3((w.x - c.x) * PixelsPerUnit + Screen.width / 2f, (w.y - c.y) * PixelsPerUnit + Screen.height / 2f, w.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), Vector3.forward);
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public virtual Bounds bounds => new Bounds(transform.position, Vector3.zero);
    }

    // An axis-aligned box at its transform's position: its size times localScale.
    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get
            {
                var s = transform.localScale;
                return new Bounds(transform.position, new Vector3(MathF.Abs(size.x * s.x), MathF.Abs(size.y * s.y), MathF.Abs(size.z * s.z)));
            }
        }
    }

    public class Rigidbody : Component { }

    public class Renderer : Component
    {
        Material current;
        bool owned;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get => current; set { current = value; owned = false; } }

        // The renderer gets its own copy the first time it is read, named "<name> (Instance)" as in Unity.
        public Material material
        {
            get
            {
                if (!owned && current is not null) { current = new Material(current) { name = current.name + " (Instance)" }; owned = true; }
                return current;
            }
            set => sharedMaterial = value;
        }

        public Bounds bounds => new Bounds(transform.position, transform.localScale);
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Color color = Color.white;
        public Texture mainTexture;

        public Material(string name) { this.name = name; }

        public Material(Material source)
        {
            name = source.name; color = source.color; mainTexture = source.mainTexture;
            foreach (var f in source.floats) floats[f.Key] = f.Value;
        }

        public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { }
    }

    public class Mesh : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    // isPlaying stays true until the clip's length has passed (or Stop), unless it loops; one-shots don't count.
    public class AudioSource : Behaviour
    {
        double endsAt = double.NegativeInfinity;
        public AudioClip clip;
        public bool loop;
        public float volume = 1;

        public bool isPlaying => Engine.now < endsAt;

        public void Play()
        {
            if (clip is null) return;
            endsAt = loop ? double.PositiveInfinity : Engine.now + clip.length;
            Engine.ClipStarted?.Invoke(this, clip);
        }

        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            if (oneShot is not null) Engine.ClipStarted?.Invoke(this, oneShot);
        }

        public void Stop() => endsAt = double.NegativeInfinity;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float startLifetime { get; set; } = 1;
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    // Triggers and bools are remembered; nothing is animated.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly List<string> triggers = new List<string>();

        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;

        // For the host: the triggers set so far and the bools that are on.
        public override string ToString() => string.Join(",", triggers) + " " + string.Join(",", bools.Where(b => b.Value).Select(b => b.Key));
    }
}
