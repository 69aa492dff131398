// A stand-in for the Unity engine, not the engine: clips that only keep time, and the Animation that
// plays them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        readonly AnimationClip clip;
        internal bool playing;
        public float speed = 1;
        public float time;

        internal AnimationState(AnimationClip clip) => this.clip = clip;

        public float length => clip.length;

        public float normalizedTime { get => time / length; set => time = value * length; }
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState defaultState;

        public bool isPlaying => states.Values.Any(state => state.playing);

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : null;

        public void AddClip(AnimationClip clip, string newName)
        {
            states[newName] = new AnimationState(clip);
            defaultState ??= states[newName];
        }

        /// <summary>
        /// Plays the first clip added from where its time stands.
        /// </summary>
        public void Play() => defaultState.playing = true;

        /// <summary>
        /// Plays the named clip from where its time stands.
        /// </summary>
        public void Play(string animation) => states[animation].playing = true;

        /// <summary>
        /// Stops every clip and rewinds it.
        /// </summary>
        public void Stop()
        {
            foreach (AnimationState state in states.Values)
            {
                state.playing = false;
                state.time = 0;
            }
        }

        // Each frame a playing clip moves by speed × deltaTime and stops at either end.
        void Update()
        {
            foreach (AnimationState state in states.Values.Where(state => state.playing))
            {
                state.time = Mathf.Clamp(state.time + state.speed * Time.deltaTime, 0, state.length);
                state.playing = state.time > 0 && state.time < state.length;
            }
        }
    }
}
