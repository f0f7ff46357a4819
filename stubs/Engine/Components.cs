// Stand-in for Unity's built-in components, plain and without output: audio and animation play for
// their clip's length, cameras, lights, renderers and materials hold their settings, particles hold
// their modules, a NavMeshAgent walks straight to its destination and a VideoPlayer's time advances.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        float startedAt = float.NegativeInfinity;
        float playLength;
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool playOnAwake = true;

        public bool isPlaying => enabled && gameObject.activeInHierarchy && Time.time - startedAt < playLength;
        public void Play()
        {
            startedAt = Time.time;
            playLength = clip == null ? 0 : clip.length;
        }
        public void Stop() => playLength = 0;
        /// <summary>
        /// This stub does nothing and leaves isPlaying unchanged, whereas Unity plays the clip once
        /// on this source.
        /// </summary>
        public void PlayOneShot(AudioClip c) { }
        /// <summary>
        /// This stub does nothing, whereas Unity creates a temporary object at position that plays
        /// the clip and then removes itself.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
        internal override void OnEnableInternal() { if (playOnAwake && clip != null) Play(); }
    }

    public class AudioListener : Behaviour
    {
    }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float speed = 1;
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        AnimationState playing;
        float startedAt;
        public AnimationClip clip;

        public void AddClip(AnimationClip c, string newName) => states.Add(new AnimationState { clip = c, name = newName });
        public AnimationState this[string name] => states.FirstOrDefault(s => s.name == name);
        public IEnumerator GetEnumerator() => states.GetEnumerator();

        public bool Play()
        {
            AnimationState s = clip == null ? states.FirstOrDefault() : states.FirstOrDefault(x => x.clip == clip);
            if (s == null && clip != null) states.Add(s = new AnimationState { clip = clip, name = clip.name });
            return Start(s);
        }
        public bool Play(string name) => Start(this[name]);
        bool Start(AnimationState s)
        {
            if (s == null) return false;
            playing = s;
            startedAt = Time.time;
            return true;
        }
        public void Stop() => playing = null;
        public bool isPlaying => playing != null && enabled && gameObject.activeInHierarchy
            && (Time.time - startedAt) * Mathf.Abs(playing.speed) < playing.clip.length;
        public bool IsPlaying(string name) => isPlaying && playing.name == name;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out object v) && (bool)v;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public int GetInteger(string name) => parameters.TryGetValue(name, out object v) ? (int)v : 0;
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public Color color = Color.white;
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Material() { }
        public Material(string name) { this.name = name; }
        public Material(Material source) { name = source.name; foreach (var p in source.props) props[p.Key] = p.Value; }
        public void SetColor(string name, Color c) => props[name] = c;
        public Color GetColor(string name) => props.TryGetValue(name, out object v) ? (Color)v : Color.white;
    }

    public class Renderer : Component
    {
        Material own;
        public bool enabled = true;
        public Material sharedMaterial;
        /// <summary>As in Unity, the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (own == null) own = sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
                return own;
            }
            set { sharedMaterial = value; own = null; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class ParticleSystem : Component
    {
        bool playing;
        MinMaxGradient start = new MinMaxGradient(Color.white);
        bool emitting = true;
        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color c) { color = c; }
            public static implicit operator MinMaxGradient(Color c) => new MinMaxGradient(c);
        }
        public struct MainModule
        {
            readonly ParticleSystem ps;
            internal MainModule(ParticleSystem ps) { this.ps = ps; }
            public MinMaxGradient startColor { get => ps.start; set => ps.start = value; }
        }
        public struct EmissionModule
        {
            readonly ParticleSystem ps;
            internal EmissionModule(ParticleSystem ps) { this.ps = ps; }
            public bool enabled { get => ps.emitting; set => ps.emitting = value; }
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks its transform straight toward destination at speed while enabled.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasPath;
        public float speed = 3.5f;
        public Vector3 destination { get => hasPath ? target : transform.position; set { target = value; hasPath = true; } }

        internal override void Tick()
        {
            if (!hasPath) return;
            Vector3 before = transform.position;
            Vector3 next = Vector3.MoveTowards(before, target, speed * Time.deltaTime);
            if (next != before) transform.LookAt(new Vector3(next.x, before.y, next.z));
            transform.position = next;
        }
    }

    public class NavMeshObstacle : Behaviour { }
}

namespace UnityEngine.Video
{
    /// <summary>Its time advances with the frames while it plays.</summary>
    public class VideoPlayer : Behaviour
    {
        public double time;
        public bool isPlaying { get; private set; }
        public bool playOnAwake = true;
        internal override void OnEnableInternal() { if (playOnAwake) isPlaying = true; }
        internal override void Tick() { if (isPlaying) time += Time.deltaTime; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        internal Scene(string name) { this.name = name; }
    }

    public static class SceneManager
    {
        /// <summary>The load takes effect at the end of the frame.</summary>
        public static void LoadScene(string name) => Engine.LoadScene(name);
        public static void LoadScene(int index) => Engine.LoadScene(index);
        public static AsyncOperation LoadSceneAsync(string name) => Engine.LoadSceneAsync(name);
        public static AsyncOperation LoadSceneAsync(int index) => Engine.LoadSceneAsync(Engine.SceneName(index));
        public static Scene GetActiveScene() => Engine.activeScene;
    }
}
