// Stand-in for the Unity engine, written for this game: camera, input, and media that only keep
// their state (there is no screen or sound device here); the host's "show" prints it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Orthographic, looking straight down (-Y) with screen up along +Z.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 800, pixelHeight = 600;
        Matrix4x4? custom;

        public static Camera main => Engine.objects.Where(g => g.CompareTag("MainCamera") && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Matrix4x4 projectionMatrix
        {
            get => custom ?? new Matrix4x4 { m00 = 1f / (orthographicSize * pixelWidth / pixelHeight), m11 = 1f / orthographicSize };
            set => custom = value;
        }

        public void ResetProjectionMatrix() => custom = null;

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var m = projectionMatrix;
            var c = transform.position;
            return new Vector3(((p.x - c.x) * m.m00 + 1f) / 2f, ((p.z - c.z) * m.m11 + 1f) / 2f, c.y - p.y);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var m = projectionMatrix;
            var c = transform.position;
            return new Vector3(c.x + (2f * v.x - 1f) / m.m00, c.y - v.z, c.z + (2f * v.y - 1f) / m.m11);
        }

        /// <summary>Used by the host to put the mouse over a point.</summary>
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = WorldToViewportPoint(p);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Ray ScreenPointToRay(Vector3 pixel)
        {
            var p = ViewportToWorldPoint(new Vector3(pixel.x / pixelWidth, pixel.y / pixelHeight, 0f));
            return new Ray(p, new Vector3(0, -1, 0));
        }
    }

    public enum KeyCode { Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9 }

    /// <summary>Set by the host each frame; buttons and keys are down for one frame.</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<string> buttons = new HashSet<string>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        public static float GetAxisRaw(string axis) => axes.TryGetValue(axis, out var v) ? v : 0f;
        /// <summary>
        /// Returns the raw value unchanged, unlike Unity, where GetAxis smooths keyboard input
        /// toward the raw value over several frames.
        /// </summary>
        public static float GetAxis(string axis) => GetAxisRaw(axis);
        public static bool GetButtonDown(string button) => buttons.Contains(button);
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static void SetAxis(string axis, float value) => axes[axis] = value;
        public static void PressButton(string button) => buttons.Add(button);
        public static void PressKey(KeyCode key) => keys.Add(key);

        internal static void EndFrame()
        {
            buttons.Clear();
            keys.Clear();
            axes.Remove("Mouse ScrollWheel");
        }

        internal static void Clear()
        {
            EndFrame();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; values = new Dictionary<string, float>(source.values); }
        public void SetInt(string property, int value) => values[property] = value;
        public int GetInt(string property) => (int)GetFloat(property);
        public void SetFloat(string property, float value) => values[property] = value;
        public float GetFloat(string property) => values.TryGetValue(property, out var v) ? v : 0f;

        /// <summary>The values set on this material, for the host to show.</summary>
        public IReadOnlyDictionary<string, float> Values => values;
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        bool owned;

        /// <summary>On first use, gives this renderer its own copy of its material, which it uses from then on.</summary>
        public Material material
        {
            get
            {
                if (!owned && sharedMaterial != null)
                {
                    // The copy keeps the same name, unlike Unity, whose instanced material is
                    // named with " (Instance)" appended.
                    sharedMaterial = new Material(sharedMaterial);
                    owned = true;
                }
                return sharedMaterial;
            }
        }

        internal void Unshare() => owned = false;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1f;
    }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Keeps what it plays and for how long; nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        internal AudioClip sounding;
        float from, until;

        public bool isPlaying => enabled && sounding != null && Time.time >= from && Time.time < until;

        /// <summary>The clip heard now, or null.</summary>
        public AudioClip Sounding => isPlaying ? sounding : null;

        void Begin(AudioClip c, float delay)
        {
            if (!enabled || c == null) return;
            sounding = c;
            from = Time.time + delay;
            until = from + c.length;
        }

        public void Play() => Begin(clip, 0f);
        public void PlayOneShot(AudioClip c) => Begin(c, 0f);
        public void PlayDelayed(float delay) => Begin(clip, delay);
        public void Stop() => sounding = null;
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string state = "Idle";
        public float normalizedTime;

        public void Play(string stateName) => Play(stateName, 0, 0f);

        /// <summary>
        /// The layer is ignored and the time defaults to 0 through the one-argument overload,
        /// unlike Unity, whose default keeps the current time; only the state name and time are
        /// stored, and nothing animates.
        /// </summary>
        public void Play(string stateName, int layer, float time)
        {
            state = stateName;
            normalizedTime = time;
        }
    }

    public class Animation : Behaviour
    {
        public bool playing = true;
        public void Stop() => playing = false;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        float rate = 10f;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public EmissionModule emission => new EmissionModule(this);

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public MinMaxCurve rateOverTime
            {
                get => new MinMaxCurve(system.rate);
                set => system.rate = value.constant;
            }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
        }
    }

    public static class Resources
    {
        /// <summary>One sprite per file in the game's Resources/path folder, in name order.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(folder)) return new T[0];
            // Every file becomes a new Sprite named after it, whatever T is, so a T that Sprite
            // can't be cast to throws InvalidCastException, unlike Unity, which loads the real
            // assets of type T.
            return Directory.GetFiles(folder).Where(f => !f.EndsWith(".meta")).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (T)(Object)new Sprite(Path.GetFileNameWithoutExtension(f))).ToArray();
        }
    }
}
