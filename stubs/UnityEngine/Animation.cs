// Plain stand-in for the Unity engine (headless): legacy Animation with timed clips (no curves), Animator states.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }

    /// <summary>A clip is only a name, a length and a wrap mode; the host makes it: new AnimationClip { name = "run", length = 2f }.</summary>
    public class AnimationClip : Object
    {
        public float length { get; set; }
        public WrapMode wrapMode { get; set; }
    }

    public class AnimationState
    {
        internal Animation owner;
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float length => clip == null ? 0f : clip.length;
        public WrapMode wrapMode { get; set; }
        /// <summary>A state plays while enabled.</summary>
        public bool enabled { get; set; }

        internal WrapMode EffectiveWrap
        {
            get
            {
                WrapMode m = wrapMode;
                if (m == WrapMode.Default && clip != null) m = clip.wrapMode;
                if (m == WrapMode.Default && owner != null) m = owner.wrapMode;
                return m == WrapMode.Default ? WrapMode.Once : m;
            }
        }
    }

    /// <summary>
    /// Legacy animation: playing states advance by Time.deltaTime × speed each frame (after Update). A Once clip stops at
    /// its length (time back to 0); Loop keeps playing with time growing.
    /// </summary>
    public class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();
        WrapMode _wrapMode;

        public WrapMode wrapMode { get => _wrapMode; set => _wrapMode = value; }

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in states) if (s.name == name) return s;
                return null;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) throw new NullReferenceException("AddClip: clip is null");
            AnimationState s = this[newName];
            if (s == null) states.Add(s = new AnimationState { owner = this, name = newName });
            s.clip = clip;
            s.wrapMode = clip.wrapMode;
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in states) if (s.enabled) return true;
                return false;
            }
        }

        public bool IsPlaying(string name)
        {
            AnimationState s = this[name];
            return s != null && s.enabled;
        }

        /// <summary>Plays the first state.</summary>
        public bool Play()
        {
            return states.Count > 0 && Play(states[0].name);
        }

        /// <summary>Stops the other states; a state already playing keeps its time.</summary>
        public bool Play(string animation)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            foreach (AnimationState o in states)
                if (o != s && o.enabled) { o.enabled = false; o.time = 0f; }
            s.enabled = true;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in states) { s.enabled = false; s.time = 0f; }
        }

        // Unity advances animations after the scripts' Update, before LateUpdate.
        void LateUpdate() => Advance(Time.deltaTime);

        internal void Advance(float dt)
        {
            foreach (AnimationState s in states)
            {
                if (!s.enabled) continue;
                s.time += dt * s.speed;
                if (s.EffectiveWrap == WrapMode.Once && (s.speed >= 0f ? s.time >= s.length : s.time <= 0f))
                {
                    s.enabled = false;
                    s.time = 0f;
                }
            }
        }

        protected internal override void OnCloned()
        {
            base.OnCloned();
            var copy = new List<AnimationState>();
            foreach (AnimationState s in states)
                copy.Add(new AnimationState
                {
                    owner = this, name = s.name, clip = s.clip, time = s.time, speed = s.speed,
                    wrapMode = s.wrapMode, enabled = s.enabled,
                });
            states = copy;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => Activator.CreateInstance<T>();
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo { }

    /// <summary>
    /// Plain Animator: Play records the state; entering a state (another one, or the same with an explicit
    /// normalizedTime) calls OnStateEnter on the behaviours the host attached to it.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, List<StateMachineBehaviour>> behaviours = new Dictionary<string, List<StateMachineBehaviour>>();

        /// <summary>Host side: the name of the current state (null if played by an unknown hash).</summary>
        public string CurrentState { get; private set; }
        /// <summary>Host side: the hash of the current state.</summary>
        public int CurrentStateHash { get; private set; }
        /// <summary>Host side: how many times a state was entered.</summary>
        public int EnterCount { get; private set; }

        /// <summary>Host side: attach a behaviour to a state, as the controller asset would.</summary>
        public void AddBehaviour(string stateName, StateMachineBehaviour b)
        {
            if (!behaviours.TryGetValue(stateName, out var list)) behaviours[stateName] = list = new List<StateMachineBehaviour>();
            list.Add(b);
        }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Enter(stateName, StringToHash(stateName), layer, normalizedTime);

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            string name = null;
            foreach (string n in behaviours.Keys) if (StringToHash(n) == stateNameHash) name = n;
            if (name == null && CurrentState != null && StringToHash(CurrentState) == stateNameHash) name = CurrentState;
            Enter(name, stateNameHash, layer, normalizedTime);
        }

        void Enter(string name, int hash, int layer, float normalizedTime)
        {
            if (!enabled || !gameObject.activeInHierarchy) return;
            if (EnterCount > 0 && hash == CurrentStateHash && float.IsNegativeInfinity(normalizedTime)) return;
            CurrentState = name;
            CurrentStateHash = hash;
            EnterCount++;
            if (name == null || !behaviours.TryGetValue(name, out var list)) return;
            var info = new AnimatorStateInfo();
            foreach (StateMachineBehaviour b in list.ToArray()) b.OnStateEnter(this, info, layer < 0 ? 0 : layer);
        }

        /// <summary>CRC-32 of the name's UTF-8 bytes.</summary>
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        protected internal override void OnCloned()
        {
            base.OnCloned();
            var copy = new Dictionary<string, List<StateMachineBehaviour>>();
            foreach (var kv in behaviours) copy[kv.Key] = new List<StateMachineBehaviour>(kv.Value);
            behaviours = copy;
        }
    }
}
