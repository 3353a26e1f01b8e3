// Plain stand-in for the Unity engine (headless): audio clips and sources, particle systems, as plain state.
namespace UnityEngine
{
    /// <summary>The host makes a clip: new AudioClip { name = "click", length = 0.5f }.</summary>
    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    /// <summary>Plays silently: time advances by Time.deltaTime × pitch while playing; a clip that does not loop stops at its length.</summary>
    public class AudioSource : Behaviour
    {
        AudioClip _clip;
        float _volume = 1f, _pitch = 1f, _time;
        bool _loop, _mute, _playing;

        public AudioClip clip { get => _clip; set => _clip = value; }
        public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }
        public bool loop { get => _loop; set => _loop = value; }
        public bool mute { get => _mute; set => _mute = value; }
        public float time { get => _time; set => _time = value; }
        public bool isPlaying => _playing;

        /// <summary>Host side: the clip of the last PlayOneShot, its volume scale, and how many one-shots were played.</summary>
        public AudioClip LastOneShot { get; private set; }
        public float LastOneShotVolume { get; private set; }
        public int OneShotCount { get; private set; }

        public void Play()
        {
            if (_clip == null) return;
            if (_time >= _clip.length || _time < 0f) _time = 0f;
            _playing = true;
        }

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            LastOneShot = clip;
            LastOneShotVolume = volumeScale;
            OneShotCount++;
        }

        void LateUpdate()
        {
            if (!_playing || _clip == null) return;
            _time += Time.deltaTime * _pitch;
            if (_time < _clip.length) return;
            if (_loop && _clip.length > 0f) _time %= _clip.length;
            else { _playing = false; _time = 0f; }
        }
    }

    /// <summary>isPlaying between Play and Stop; withChildren reaches the systems below.</summary>
    public class ParticleSystem : Component
    {
        bool _playing;
        public bool isPlaying => _playing;

        public void Play(bool withChildren = true) { foreach (var p in Systems(withChildren)) p._playing = true; }
        public void Stop(bool withChildren = true) { foreach (var p in Systems(withChildren)) p._playing = false; }
        public void Clear(bool withChildren = true) { }

        ParticleSystem[] Systems(bool withChildren) =>
            withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
    }
}
