// Stand-in for Unity's legacy Animation: a state per clip name (an unknown name is a blank 1 s
// clip, and the default clip when the Animation has none) that plays from its time at its speed
// until the clip's end (backwards with a negative speed). Clips made in code keep their curves,
// which move the transform (localPosition.x/y/z) while they play and on Sample().
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Only Default and Once exist here, and wrapMode is never read: every state stops at its
    /// clip's end, while Unity's Loop and PingPong modes repeat the clip.
    /// </summary>
    public enum WrapMode { Default = 0, Once = 1 }

    public sealed class Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public sealed class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve(new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd));
        }

        public float Evaluate(float time)
        {
            if (time <= keys[0].time) return keys[0].value;
            for (int k = 1; k < keys.Length; k++)
                if (time <= keys[k].time)
                {
                    Keyframe a = keys[k - 1], b = keys[k];
                    // Keys are joined by straight lines here, while Unity interpolates between
                    // keys along their tangents.
                    return b.time == a.time ? b.value : a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
                }
            return keys[keys.Length - 1].value;
        }
    }

    public sealed class AnimationClip : Object
    {
        internal readonly List<(string path, string property, AnimationCurve curve)> curves = new List<(string, string, AnimationCurve)>();
        internal float blankLength = 1f;

        public float length
        {
            get { return curves.Count == 0 ? blankLength : curves.Max(c => c.curve.keys[c.curve.keys.Length - 1].time); }
        }

        public void SetCurve(string relativePath, System.Type type, string propertyName, AnimationCurve curve)
        {
            curves.RemoveAll(c => c.path == relativePath && c.property == propertyName);
            curves.Add((relativePath, propertyName, curve));
        }

        internal void SampleAt(GameObject go, float time)
        {
            foreach (var (path, property, curve) in curves)
            {
                Transform target = path == "" ? go.transform : go.transform.Find(path);
                Vector3 local = target.localPosition;
                float value = curve.Evaluate(time);
                // Only the three localPosition curves change anything here, while Unity's SetCurve
                // can drive any animatable property.
                if (property == "localPosition.x") local.x = value;
                else if (property == "localPosition.y") local.y = value;
                else if (property == "localPosition.z") local.z = value;
                target.localPosition = local;
            }
        }
    }

    public sealed class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public float time;
        public float speed = 1f;
        public bool enabled;
    }

    public sealed class Animation : Behaviour, IEnumerable
    {
        private static readonly List<Animation> playing = new List<Animation>();
        private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;

        public AnimationState this[string name]
        {
            get
            {
                // An unknown name makes a blank 1 s state here, where Unity's indexer gives null.
                if (!states.TryGetValue(name, out AnimationState state))
                {
                    states[name] = state = new AnimationState { clip = new AnimationClip { name = name }, name = name };
                    // Blank art: with no default clip, the first clip asked for is its default.
                    if (clip == null) clip = state.clip;
                }
                return state;
            }
        }

        public bool isPlaying { get { return states.Values.Any(s => s.enabled); } }

        public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState state) && state.enabled; }

        public bool Play()
        {
            if (clip == null) return false;
            if (!states.ContainsKey(clip.name)) AddClip(clip, clip.name);
            return Play(clip.name);
        }

        public bool Play(string name)
        {
            AnimationState state = this[name];
            foreach (AnimationState other in states.Values) if (other != state) other.enabled = false;
            state.enabled = true;
            if (!playing.Contains(this)) playing.Add(this);
            return true;
        }

        /// <summary>
        /// Switches at once with no fade, unlike Unity, which blends over fadeLength seconds.
        /// </summary>
        public void CrossFade(string name, float fadeLength) { Play(name); }

        public void Stop(string name)
        {
            if (!states.TryGetValue(name, out AnimationState state)) return;
            state.enabled = false;
            state.time = 0;
        }

        public void Sample()
        {
            foreach (AnimationState state in states.Values)
                if (state.enabled || state.time != 0) state.clip.SampleAt(gameObject, state.time);
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState { clip = clip, name = newName };
        }

        public void RemoveClip(string clipName) { states.Remove(clipName); }

        public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }

        // Moves every playing state on by this frame's time; a state that reaches its end (or its
        // start when playing backwards) is sampled there and stops.
        internal static void AdvanceAll()
        {
            foreach (Animation animation in playing.ToList())
            {
                if (animation.destroyed || !animation.isPlaying) { playing.Remove(animation); continue; }
                if (!animation.enabled || !animation.gameObject.activeInHierarchy) continue;
                foreach (AnimationState state in animation.states.Values.Where(s => s.enabled).ToList())
                {
                    state.time += Time.deltaTime * state.speed;
                    float length = state.clip.length;
                    if (state.time >= length || state.time <= 0 && state.speed < 0)
                    {
                        state.clip.SampleAt(animation.gameObject, Mathf.Clamp(state.time, 0, length));
                        state.enabled = false;
                        state.time = 0;
                        continue;
                    }
                    state.clip.SampleAt(animation.gameObject, state.time);
                }
            }
        }

        internal static void Reset() { playing.Clear(); }

        internal override Component CloneFor(GameObject go)
        {
            Animation copy = (Animation)base.CloneFor(go);
            copy.states = states.ToDictionary(s => s.Key, s => new AnimationState
                { clip = s.Value.clip, name = s.Value.name, speed = s.Value.speed });
            return copy;
        }
    }
}
