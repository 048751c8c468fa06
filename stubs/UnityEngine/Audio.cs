// Stand-in for the Unity engine (audio and animation: they hold their values and play nothing; an animator plays its clip's events), written from the game's callers.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioReverbPreset
    {
        Off = 0,
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        [SerializeField]
        private bool m_playing;

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        public float dopplerLevel = 1f;
        public float time;
        public bool bypassEffects;

        public bool isPlaying { get { return m_playing; } }

        public void Play() { m_playing = clip != null; }
        public void Stop() { m_playing = false; }
        public void Pause() { m_playing = false; }
        /// <summary>
        /// The body is empty in this stub, so nothing plays and isPlaying is left as it was, unlike
        /// Unity, which plays the clip once on this source without replacing its clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioReverbFilter : Behaviour
    {
        public AudioReverbPreset reverbPreset;
    }

    public enum WrapMode
    {
        Once = 1,
        Loop = 2,
        ClampForever = 8,
    }

    public enum PlayMode
    {
        StopAll = 4,
    }

    public enum AnimationCullingType
    {
        AlwaysAnimate = 0,
        BasedOnClipBounds = 2,
    }

    // A call to the animator's object (SendMessage) once its clip has played to the time.
    public sealed class AnimationEvent
    {
        public string functionName;
        public float time;
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
        public AnimationEvent[] events = new AnimationEvent[0];
    }

    // An animator's states: the clips that it plays, the first the default.
    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    [Serializable]
    public sealed class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float speed = 1f;
        public float time;
        public int layer;
        public WrapMode wrapMode;

        public float length { get { return clip != null ? clip.length : 0f; } }

        public static implicit operator bool(AnimationState state) { return state != null; }
    }

    // Holds clips and states; playing one changes nothing in the scene.
    public class Animation : Behaviour, IEnumerable
    {
        [SerializeField]
        private List<AnimationState> m_states = new List<AnimationState>();

        public AnimationClip clip;
        public bool playAutomatically = true;
        public WrapMode wrapMode;
        public AnimationCullingType cullingType;

        /// <summary>
        /// Always false in this stub, whereas Unity reports true while any of the component's
        /// animations is playing.
        /// </summary>
        public bool isPlaying { get { return false; } }

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s = m_states.Find(x => x.name == name);
                if (s == null && clip != null && clip.name == name)
                {
                    AddClip(clip, name);
                    s = m_states.Find(x => x.name == name);
                }
                return s;
            }
        }

        public IEnumerator GetEnumerator() { return m_states.GetEnumerator(); }
        public int GetClipCount() { return m_states.Count; }

        public void AddClip(AnimationClip clip, string newName)
        {
            AnimationState s = new AnimationState();
            s.clip = clip;
            s.name = newName;
            s.wrapMode = wrapMode;
            m_states.Add(s);
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = this[name];
            return s != null ? s.clip : null;
        }

        public bool IsPlaying(string name) { return false; }
        /// <summary>
        /// Both overloads return true here and play nothing, while Unity returns false when it
        /// cannot play the animation.
        /// </summary>
        public bool Play() { return true; }
        public bool Play(string animation) { return true; }

        public void CrossFade(string animation) { }
        public void CrossFade(string animation, float fadeLength) { }
        public void CrossFade(string animation, float fadeLength, PlayMode mode) { }
        public void Stop() { }
        public void Rewind() { }
        public void Sample() { }
    }

    public struct Keyframe
    {
        internal float time;
        internal float value;
        internal float inTangent;
        internal float outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
    }

    // Evaluated between keys with their tangents (cubic Hermite), clamped outside them.
    // Evaluated between keys with their tangents (cubic Hermite), clamped outside them.
    public class AnimationCurve
    {
        private readonly Keyframe[] m_keys;

        public AnimationCurve(params Keyframe[] keys) { m_keys = keys; }

        public int length { get { return m_keys.Length; } }

        public float Evaluate(float time)
        {
            Keyframe[] keys = m_keys;
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    float dt = b.time - a.time;
                    float t = dt > 0f ? (time - a.time) / dt : 0f;
                    float t2 = t * t, t3 = t2 * t;
                    return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * a.outTangent * dt
                        + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * b.inTangent * dt;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
        public int tagHash;
    }

    // Keeps the state it was told to play and the triggers set on it. Enabled, it plays its
    // controller's default clip from the start, one frame's time a frame, and raises the clip's
    // events as the time passes them; a Play at a normalized time moves it there.
    public class Animator : Behaviour
    {
        private readonly HashSet<string> m_triggers = new HashSet<string>();
        private AnimatorStateInfo m_state;
        private float m_time;

        public RuntimeAnimatorController runtimeAnimatorController;

        private AnimationClip Clip
        {
            get { return runtimeAnimatorController != null && runtimeAnimatorController.animationClips.Length > 0 ? runtimeAnimatorController.animationClips[0] : null; }
        }

        /// <summary>
        /// Hashes with string.GetHashCode, so the value differs from the Animator.StringToHash hash
        /// that Unity uses for the same state name.
        /// </summary>
        public void Play(string stateName) { m_state.nameHash = stateName.GetHashCode(); }

        /// <summary>
        /// The layer argument is ignored in this stub, while Unity plays the state on that layer.
        /// </summary>
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            m_state.nameHash = stateNameHash;
            m_time = Clip != null ? normalizedTime * Clip.length : 0f;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return m_state; }

        private void OnEnable()
        {
            m_time = 0f;
            m_state.nameHash = Clip != null ? Clip.name.GetHashCode() : 0;
        }

        internal void Step(float deltaTime)
        {
            AnimationClip clip = Clip;
            float from = m_time;
            m_time += deltaTime;
            foreach (AnimationEvent e in clip != null ? clip.events : new AnimationEvent[0])
            {
                if (e.time > from && e.time <= m_time && !m_destroyed && m_enabled)
                {
                    gameObject.SendMessage(e.functionName);
                }
            }
        }

        /// <summary>
        /// Triggers are only stored here and never start a transition, unlike Unity, where a set
        /// trigger drives the state machine's transitions.
        /// </summary>
        public void SetTrigger(string name) { m_triggers.Add(name); }
        public void ResetTrigger(string name) { m_triggers.Remove(name); }
    }
}
