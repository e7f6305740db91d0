// Stand-in for the Unity engine's art and media: blank placeholders that keep the state the
// scripts read (clips with a length, textures with a name, materials, renderers, animations that
// advance with time and fire their keyframe events, particle systems, audio sources).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public Texture mainTexture;

        public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
        public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : new Color(1, 1, 1); }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out Vector2 v) ? v : new Vector2(0, 0); }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        /// <summary>Half size of the drawn bounds, for the camera's visibility test.</summary>
        public Vector2 extents = new Vector2(0.5f, 0.5f);
        public bool isVisible { get; internal set; }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class AnimationEvent
    {
        public float time;
        public string functionName;
        public int intParameter;
    }

    public class AnimationClip : Object
    {
        public float length;
        internal List<AnimationEvent> events = new List<AnimationEvent>();
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    [Serializable]
    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float time;
        public float speed = 1;
        public bool enabled;
        public float length { get { return clip.length; } }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        [SerializeField] List<AnimationState> states = new List<AnimationState>();

        public void AddClip(AnimationClip newClip, string newName)
        {
            states.Add(new AnimationState { name = newName, clip = newClip });
        }

        public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

        public bool isPlaying { get { return states.Exists(s => s.enabled); } }

        public bool Play() { return clip != null && Play(clip.name); }

        /// <summary>Plays the state from its current time and stops the others.</summary>
        public bool Play(string name)
        {
            AnimationState state = this[name];
            if (state == null || !gameObject.activeInHierarchy) return false;
            foreach (AnimationState s in states)
                if (s != state && s.enabled) { s.enabled = false; s.time = 0; }
            state.enabled = true;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in states) { s.enabled = false; s.time = 0; }
        }

        internal void Advance(float dt)
        {
            foreach (AnimationState s in states.ToArray())
            {
                if (!s.enabled) continue;
                float from = s.time;
                s.time += dt * s.speed;
                foreach (AnimationEvent e in s.clip.events.ToArray())
                    if (s.enabled && e.time > from && e.time <= s.time) SendMessage(e.functionName, e.intParameter);
                // Every state plays once and stops at its end, because this stub has no wrap
                // modes, unlike Unity, where a clip with a looping wrap mode keeps playing.
                if (s.enabled && (s.speed > 0 && s.time >= s.length || s.speed < 0 && s.time <= 0))
                {
                    s.enabled = false;
                    s.time = 0;
                }
            }
        }
    }

    public class Animator : Behaviour
    {
        public int playing = -1;
        public void Play(int stateNameHash) { playing = stateNameHash; }
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public float size;
        }

        public float startSize = 1;
        public int maxParticles = 10;
        public bool isPlaying;
        Particle[] particles = new Particle[0];

        public void Play()
        {
            isPlaying = true;
            // Play makes the full maxParticles at once, all at startSize, unlike Unity, which
            // emits particles over time.
            particles = new Particle[maxParticles];
            for (int i = 0; i < particles.Length; i++) particles[i].size = startSize;
        }

        public void Stop() { isPlaying = false; }

        public int GetParticles(Particle[] into)
        {
            int n = Math.Min(into.Length, particles.Length);
            Array.Copy(particles, into, n);
            return n;
        }

        public void SetParticles(Particle[] from, int size)
        {
            particles = new Particle[size];
            Array.Copy(from, particles, size);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float pitch = 1;
        public AudioClip clip;
        public bool loop;
        public bool isPlaying;
        float played;
        bool paused;

        public void Play()
        {
            if (!paused) played = 0;
            paused = false;
            isPlaying = clip != null;
        }

        public void Pause() { paused = isPlaying || paused; isPlaying = false; }
        public void Stop() { isPlaying = paused = false; played = 0; }

        internal void Advance(float dt)
        {
            if (!isPlaying || loop || AudioListener.pause) return;
            played += dt * Math.Abs(pitch);
            if (played >= clip.length) Stop();
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
        public static bool pause;
    }
}
