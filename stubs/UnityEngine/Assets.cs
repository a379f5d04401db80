// Stand-in for Unity's camera, audio, particle, renderer and asset types: Camera, AudioSource,
// AudioClip, AudioMixer, AudioMixerGroup, ParticleSystem, Renderer, MeshRenderer, Material, Sprite,
// Font, Canvas and LayerMask. Nothing is drawn or heard; they keep the state the scripts read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    // A simple perspective or orthographic projection onto a 1280 x 720 screen.
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
        public float fieldOfView = 60;
        // The layers it draws: all of them unless the scene says otherwise.
        public int cullingMask = -1;

        static float Aspect => Screen.width / (float)Screen.height;

        float HalfHeight(float depth) => orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * depth;

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(l.z);
            if (Math.Abs(h) < 1e-6f) h = 1e-6f;
            return new Vector3(0.5f + l.x / (2 * h * Aspect), 0.5f + l.y / (2 * h), l.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            Vector3 l = new Vector3((position.x - 0.5f) * 2 * h * Aspect, (position.y - 0.5f) * 2 * h, position.z);
            return transform.position + transform.rotation * l;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) =>
            ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));

        // It draws the renderer's layer and sees its position: in front of it and inside the viewport.
        internal bool Sees(Renderer renderer)
        {
            if ((cullingMask & (1 << renderer.gameObject.layer)) == 0) return false;
            Vector3 v = WorldToViewportPoint(renderer.transform.position);
            return v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
        }
    }

    public class AudioClip : Object
    {
        [SerializeField] float m_Length;
        public float length => m_Length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { m_Name = name, m_Length = lengthSamples / (float)frequency };
    }

    // Plays for the clip's length (in real time), or until Stop; a looping source plays on.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        [NonSerialized] bool m_Playing;
        [NonSerialized] float m_StartedAt;

        public bool isPlaying => m_Playing && clip != null && (loop || Time.unscaledTime - m_StartedAt < clip.length);

        public void Play()
        {
            m_Playing = true;
            m_StartedAt = Time.unscaledTime;
        }

        public void Stop() { m_Playing = false; }
    }

    public class ParticleSystem : Component
    {
        public bool emissionEnabled = true;

        public EmissionModule emission => new EmissionModule(this);

        // Writes through to its system, as in Unity.
        public struct EmissionModule
        {
            readonly ParticleSystem m_System;
            internal EmissionModule(ParticleSystem system) { m_System = system; }
            public bool enabled { get { return m_System.emissionEnabled; } set { m_System.emissionEnabled = value; } }
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class Sprite : Object { }

    public class Font : Object { }

    public class Canvas : Behaviour { }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> m_Values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            m_Values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => m_Values.TryGetValue(name, out value);

        public override string ToString() => name + " (" + string.Join(", ", m_Values.Select(p => p.Key + " = " + p.Value.ToString("0.##"))) + ")";
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer;

        public override string ToString() => name + ": " + audioMixer;
    }
}
