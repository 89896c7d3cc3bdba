// Stand-in for the Unity engine (not Unity's code): audio, animation and particles as plain data
// holders. An AudioSource remembers its clip, volume and what it plays; an Animation remembers
// which clip plays and since when (a blank clip lasts one second); a ParticleSystem whether it
// plays and at what speed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
        public int samples { get { return (int)(length * frequency); } }
        public int frequency { get; set; } = 44100;
        public int channels { get; set; } = 2;
    }

    public class AudioSource : Behaviour
    {
        float startedAt = -1f;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        public float time { get { return isPlaying ? Time.time - startedAt : 0f; } set { } }
        /// <summary>Every clip started with PlayOneShot, in order.</summary>
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        public bool isPlaying
        {
            get { return clip != null && startedAt >= 0 && enabled && (loop || Time.time - startedAt < clip.length); }
        }
        public void Play() { startedAt = Time.time; }
        /// <summary>
        /// The delay argument is ignored here and playback starts at once, unlike Unity, which
        /// delays the start by that many samples of the output rate.
        /// </summary>
        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { startedAt = Time.time + delay; }
        public void Stop() { startedAt = -1f; }
        /// <summary>
        /// Pause drops the play position here, so UnPause restarts the clock from zero, unlike
        /// Unity, which resumes from where the source was paused.
        /// </summary>
        public void Pause() { startedAt = -1f; }
        public void UnPause() { startedAt = Time.time; }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) oneShots.Add(clip); }
        /// <summary>
        /// This stub has an empty body and plays nothing, unlike Unity, which creates a temporary
        /// object at the position that plays the clip and then destroys itself.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum AnimationBlendMode { Blend, Additive }

    public class AnimationClip : Object
    {
        public float length { get; set; } = 1f;
        public float frameRate { get; set; } = 30f;
        public WrapMode wrapMode { get; set; }
        public bool legacy { get; set; } = true;
        public void SampleAnimation(GameObject go, float time) { }
        public void AddEvent(AnimationEvent evt) { }
    }

    public class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
        public string stringParameter { get; set; }
        public int intParameter { get; set; }
        public float floatParameter { get; set; }
    }

    public class AnimationState
    {
        internal float startedAt = -1f;
        internal Animation owner;
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; } = 1f;
        public int layer { get; set; }
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public AnimationBlendMode blendMode { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
        public float time
        {
            get { return startedAt < 0 ? 0f : (Time.time - startedAt) * speed; }
            set { startedAt = Time.time - (speed == 0 ? 0 : value / speed); }
        }
        public float normalizedTime { get { return length > 0 ? time / length : 0f; } set { time = value * length; } }
        public float normalizedSpeed { get { return length > 0 ? speed / length : 0f; } set { speed = value * length; } }
        internal bool Running
        {
            get
            {
                if (startedAt < 0 || !enabled) return false;
                WrapMode w = wrapMode != WrapMode.Default ? wrapMode : owner.wrapMode;
                return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever || speed == 0 || time < length;
            }
        }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool animatePhysics { get; set; }

        AnimationState Find(string name)
        {
            AnimationState s = states.FirstOrDefault(x => x.name == name);
            // This creates a state for an unknown name on a placeholder object, unlike Unity,
            // where an unknown name gives null.
            if (s == null && gameObject != null && gameObject.placeholder && !string.IsNullOrEmpty(name))
            {
                AddClip(new AnimationClip { name = name }, name);
                s = states.Last();
            }
            return s;
        }
        public AnimationState this[string name] { get { return Find(name); } }
        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(x => x.name == newName);
            states.Add(new AnimationState { clip = clip, name = newName, owner = this, wrapMode = clip.wrapMode });
        }
        public void RemoveClip(string clipName) { states.RemoveAll(x => x.name == clipName); }
        public int GetClipCount() { return states.Count; }
        public AnimationClip GetClip(string name) { return states.FirstOrDefault(x => x.name == name)?.clip; }
        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(PlayMode mode) { return Play(); }
        public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = Find(animation);
            if (s == null)
            {
                Debug.LogWarning("The AnimationState could not be played because it couldn't be found!\nPlease attach an animation clip with the name '" + animation + "' or call this function only for existing animations.");
                return false;
            }
            // Every other state is stopped here, whatever the mode and layer, unlike Unity, where
            // StopSameLayer stops only the states on the same layer.
            foreach (AnimationState o in states) if (o != s) { o.enabled = false; o.startedAt = -1; }
            s.enabled = true;
            s.time = 0;
            return true;
        }
        public void CrossFade(string animation) { Play(animation); }
        public void CrossFade(string animation, float fadeLength) { Play(animation); }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
        /// <summary>
        /// This plays at once instead of queueing, unlike Unity, which by default waits for the
        /// other animations to finish and returns a separate queued copy of the state.
        /// </summary>
        public AnimationState PlayQueued(string animation) { Play(animation); return Find(animation); }
        public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return Find(animation); }
        public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { Play(animation); return Find(animation); }
        public void Stop() { foreach (AnimationState s in states) { s.enabled = false; s.startedAt = -1; } }
        public void Stop(string name) { AnimationState s = states.FirstOrDefault(x => x.name == name); if (s != null) { s.enabled = false; s.startedAt = -1; } }
        public void Rewind() { foreach (AnimationState s in states) if (s.enabled) s.time = 0; }
        public void Rewind(string name) { AnimationState s = Find(name); if (s != null) s.time = 0; }
        public void Sample() { }
        public bool isPlaying { get { return states.Any(s => s.Running); } }
        public bool IsPlaying(string name) { AnimationState s = states.FirstOrDefault(x => x.name == name); return s != null && s.Running; }
        public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }
    }

    public struct Keyframe
    {
        public float time, value, inTangent, outTangent;
        public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0; }
        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    /// <summary>Evaluates by linear interpolation between keys.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve() { keys = new Keyframe[0]; }
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
        public int length { get { return keys.Length; } }
        public Keyframe this[int index] { get { return keys[index]; } }
        public int AddKey(float time, float value)
        {
            var list = keys.ToList(); list.Add(new Keyframe(time, value));
            keys = list.OrderBy(k => k.time).ToArray();
            return Array.FindIndex(keys, k => k.time == time);
        }
        /// <summary>
        /// Tangents are ignored and keys are joined by straight lines, unlike Unity, which
        /// evaluates a Hermite curve through them; EaseInOut below is therefore only a straight
        /// line here.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    return Mathf.Lerp(a.value, b.value, (time - a.time) / (b.time - a.time));
                }
            return keys[keys.Length - 1].value;
        }
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        { return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd)); }
        public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
        { return Linear(timeStart, valueStart, timeEnd, valueEnd); }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal float len, norm;
        public float normalizedTime { get { return norm; } }
        public float length { get { return len; } }
        public bool IsName(string name) { return stateName == name; }
        public int shortNameHash { get { return Animator.StringToHash(stateName ?? ""); } }
    }

    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips { get; set; } = new AnimationClip[0]; }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string state;
        float stateStart;
        public float speed { get; set; } = 1f;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public bool applyRootMotion { get; set; }
        /// <summary>
        /// This uses string.GetHashCode, which .NET may randomize per process, unlike Unity, whose
        /// hash for a name stays the same across runs.
        /// </summary>
        public static int StringToHash(string name) { return name.GetHashCode(); }
        public void Play(string stateName) { Play(stateName, -1, 0f); }
        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
        /// <summary>
        /// The layer is ignored and normalizedTime is taken as seconds; reported state info always
        /// has length 1, unlike Unity, where normalized time is a fraction of the state's clip
        /// length.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) { state = stateName; stateStart = Time.time - normalizedTime; }
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { stateName = state, len = 1f, norm = (Time.time - stateStart) * speed };
        }
        public void SetTrigger(string name) { parameters[name] = true; }
        public void ResetTrigger(string name) { parameters.Remove(name); }
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) ? (float)v : 0f; }
        public void SetInteger(string name, int value) { parameters[name] = value; }
        public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) ? (int)v : 0; }
        public void Rebind() { parameters.Clear(); state = null; }
        /// <summary>
        /// This stub has an empty body, unlike Unity, which advances the animator by deltaTime.
        /// </summary>
        public void Update(float deltaTime) { }
    }

    public enum ParticleSystemStopBehavior { StopEmittingAndClear, StopEmitting }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            internal ParticleSystem ps;
            public float simulationSpeed { get { return ps.speed; } set { ps.speed = value; } }
            public float duration { get { return ps.duration; } set { ps.duration = value; } }
            public bool loop { get { return ps.loop; } set { ps.loop = value; } }
            public bool playOnAwake { get { return ps.playOnAwake; } set { ps.playOnAwake = value; } }
            public MinMaxCurve startDelay { get { return ps.startDelay; } set { ps.startDelay = value.constant; } }
            public MinMaxCurve startLifetime { get { return ps.startLifetime; } set { ps.startLifetime = value.constant; } }
            public MinMaxCurve startSpeed { get { return ps.startSpeed; } set { ps.startSpeed = value.constant; } }
            public MinMaxCurve startSize { get { return ps.startSize; } set { ps.startSize = value.constant; } }
            public MinMaxGradient startColor { get { return new MinMaxGradient(ps.startColor); } set { ps.startColor = value.color; } }
            /// <summary>
            /// Because MainModule is a struct handed out fresh each time, a value set here is lost,
            /// unlike Unity, which stores it on the particle system.
            /// </summary>
            public int maxParticles { get; set; }
        }
        public struct EmissionModule
        {
            internal ParticleSystem ps;
            public bool enabled { get { return ps.emissionEnabled; } set { ps.emissionEnabled = value; } }
        }
        public struct MinMaxCurve
        {
            public float constant;
            public MinMaxCurve(float constant) { this.constant = constant; }
            public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
        }
        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
        }

        public struct Particle
        {
            public Vector3 position { get; set; }
            public Vector3 velocity { get; set; }
            public float remainingLifetime { get; set; }
            public float startLifetime { get; set; }
            public Color32 startColor { get; set; }
        }

        Particle[] particles = new Particle[0];
        float startedAt = -1f;
        bool paused;
        internal float speed = 1f;
        internal bool emissionEnabled = true;
        public float duration { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 1f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        [Obsolete] public float playbackSpeed { get { return speed; } set { speed = value; } }
        public MainModule main { get { return new MainModule { ps = this }; } }
        public EmissionModule emission { get { return new EmissionModule { ps = this }; } }
        public float time { get { return startedAt < 0 ? 0 : (Time.time - startedAt) * speed; } set { startedAt = Time.time - value; } }
        public bool isPlaying { get { return startedAt >= 0 && !paused && (loop || time < duration + startLifetime); } }
        public bool isStopped { get { return startedAt < 0; } }
        public bool isPaused { get { return paused; } }
        public bool isEmitting { get { return isPlaying && emissionEnabled; } }
        public int particleCount { get { return isPlaying ? particles.Length : 0; } }
        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(particles.Length, particleCount);
            Array.Copy(this.particles, particles, n);
            return n;
        }
        public void SetParticles(Particle[] particles, int size)
        {
            this.particles = new Particle[size];
            Array.Copy(particles, this.particles, size);
        }

        IEnumerable<ParticleSystem> Family(bool withChildren)
        {
            return withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) { p.startedAt = Time.time; p.paused = false; } }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) p.startedAt = -1f; }
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { Stop(withChildren); }
        public void Pause() { Pause(true); }
        public void Pause(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) p.paused = true; }
        /// <summary>
        /// Both Clear overloads have empty bodies and keep the stored particles, unlike Unity,
        /// which removes all live particles.
        /// </summary>
        public void Clear() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { time = t; }
        public void Simulate(float t, bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) p.time = t; }
        /// <summary>
        /// The restart flag is ignored and the time is always set to t, unlike Unity, where restart
        /// false advances the simulation from its current time.
        /// </summary>
        public void Simulate(float t, bool withChildren, bool restart) { Simulate(t, withChildren); }
        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren) { return Family(withChildren).Any(p => p.isPlaying); }
    }

    public class ParticleSystemRenderer : Renderer { }
}
