// Stands in for the Unity engine: legacy animation clips on localScale, and the Animator's state
// machine behaviours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode
    {
        Once
    }

    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    public class AnimationCurve
    {
        internal readonly List<Keyframe> keys = new List<Keyframe>();

        /// <summary>
        /// Appends without sorting, unlike Unity's AddKey, which inserts by time; Evaluate here
        /// needs keys added in time order.
        /// </summary>
        public void AddKey(Keyframe key)
        {
            keys.Add(key);
        }

        // Straight lines between keys.
        internal float Evaluate(float time)
        {
            int next = keys.FindIndex(key => key.time > time);
            if (next <= 0)
            {
                return next == 0 ? keys[0].value : keys[keys.Count - 1].value;
            }
            Keyframe from = keys[next - 1], to = keys[next];
            return from.value + (to.value - from.value) * (time - from.time) / (to.time - from.time);
        }
    }

    public class AnimationClip : Object
    {
        internal readonly Dictionary<string, AnimationCurve> curves = new Dictionary<string, AnimationCurve>();

        public bool legacy;

        public float length => curves.Values.Select(curve => curve.keys.Last().time).DefaultIfEmpty(0).Max();

        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
        {
            // Only propertyName keys the curve; relativePath and type are ignored, unlike Unity,
            // which binds the curve to that path and component type.
            curves[propertyName] = curve;
        }
    }

    // Plays legacy clips: each frame sets localScale.x and .y from the clip's curves until its length.
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        AnimationClip playing;
        float startTime;

        public WrapMode wrapMode;

        public void AddClip(AnimationClip clip, string newName)
        {
            clips[newName] = clip;
        }

        public void Play(string animation)
        {
            playing = clips[animation];
            startTime = Time.time;
        }

        void Update()
        {
            if (playing == null)
            {
                return;
            }
            float time = Math.Min(Time.time - startTime, playing.length);
            Vector3 scale = transform.localScale;
            if (playing.curves.TryGetValue("localScale.x", out var x))
            {
                scale.x = x.Evaluate(time);
            }
            if (playing.curves.TryGetValue("localScale.y", out var y))
            {
                scale.y = y.Evaluate(time);
            }
            transform.localScale = scale;
            if (time >= playing.length)
            {
                playing = null;
            }
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
        // The state machine behaviours that the controller's states hold.
        public readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
    }

    public struct AnimatorStateInfo
    {
    }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    // Calls OnStateEnter of its controller's behaviours when it starts and on Play.
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;

        void Start()
        {
            EnterState();
        }

        /// <summary>
        /// stateName is ignored: every behaviour of the controller gets OnStateEnter, unlike Unity,
        /// which enters only the named state.
        /// </summary>
        public void Play(string stateName)
        {
            EnterState();
        }

        void EnterState()
        {
            foreach (var behaviour in runtimeAnimatorController?.behaviours ?? Enumerable.Empty<StateMachineBehaviour>())
            {
                behaviour.OnStateEnter(this, new AnimatorStateInfo(), 0);
            }
        }
    }
}
