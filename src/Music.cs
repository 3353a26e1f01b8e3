/*
 * Background-music player that persists across scenes, created on demand by GetMusic with one
 * looping AudioSource. Update fades the volume up toward levelVolume while smoothPlay is set, and
 * down toward zero otherwise. PlayReplace queues a clip that starts and fades in once the fade-out
 * reaches zero. StopSmooth fades out with nothing queued.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    private static Music music;

    private float setTime;
    private bool smoothPlay;
    private bool playing;
    public float volume;
    public float levelVolume;
    private AudioClip clipFoReplace;
    private bool replaceRndTime;

    private AudioSource audioSource;

    private void Awake()
    {
        useGUILayout = false;
    }

    private void Start()
    {
        levelVolume = Profile.GetFloat(Profile.Keys.VolumeMusic);
    }

    private void Update()
    {
        SmoothCikl();
    }

    private void SmoothCikl()
    {
        if (smoothPlay)
        {
            // Volume rises by 1 and falls by 2 per second of TimePause time. With levelVolume 0.6,
            // a fade-in takes 0.6 s and a fade-out 0.3 s.
            if (volume < levelVolume)
            {
                volume += TimePause.deltaTime;
                if (volume >= levelVolume)
                {
                    volume = levelVolume;
                }
                audioSource.volume = volume;
            }
        }
        else
        {
            if (volume > 0)
            {
                volume -= TimePause.deltaTime * 2;
                if (volume <= 0)
                {
                    volume = 0;
                    if (clipFoReplace != null)
                    {
                        Play(clipFoReplace);
                        // Play has just cleared smoothPlay, so flipping it here turns the queued
                        // clip into a fade-in.
                        smoothPlay = !smoothPlay;
                        if (replaceRndTime)
                        {
                            audioSource.time = Random.Range(0f, clipFoReplace.length);
                            replaceRndTime = false;
                        }

                        clipFoReplace = null;
                    }
                }
                audioSource.volume = volume;
            }
        }
    }

    public void PlaySmooth(AudioClip clip, bool rndTimeStart, float speedSmooth)
    {
        volume = 0;
        audioSource.volume = 0;
        Play(clip);

        // Must come after Play, because Play clears smoothPlay.
        smoothPlay = true;
        if (rndTimeStart)
        {
            audioSource.time = Random.Range(0f, clip.length);
        }
    }

    public void PlayReplace(AudioClip clip, bool rndTimeStart, float speedSmooth)
    {
        // The fade-out always begins at levelVolume, whatever the current volume is.
        volume = levelVolume;
        smoothPlay = false;
        playing = false;
        replaceRndTime = rndTimeStart;
        clipFoReplace = clip;
    }

    public void StopSmooth(float speedSmooth)
    {
        smoothPlay = false;
        playing = false;
        // The source keeps playing at zero volume; only the queued clip is dropped.
        clipFoReplace = null;
    }

    private void Play(AudioClip clip)
    {
        volume = 0;
        smoothPlay = false;
        playing = true;
        audioSource.clip = clip;
        audioSource.time = 0;
        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }
    }

    public float SetVolume
    {
        set {
            // Values outside 0 to 1 are ignored. At 0.03 or below the source is muted, above that
            // it is unmuted, and the volume jumps straight to the new level without fading.
            if (value <= 1.0f && value >= 0.0f)
            {
                levelVolume = value;
                volume = value;
                audioSource.volume = value;
                
                if (value <= 0.03 && !audioSource.mute)
                {
                    Mute = true;
                }
                if (value > 0.03 && audioSource.mute)
                {
                    Mute = false;
                }
            }
        }
    }

    bool Mute {
        set {
            audioSource.mute = value;
        }
    }

    public bool Playing
    {
        get {
            return playing;
        }
    }

    public static Music GetMusic()
    {
        if (music == null)
        {
            GameObject gameObject = new GameObject("Music");
            // Because the object survives scene loads, later calls return this same instance and
            // source.
            DontDestroyOnLoad(gameObject);
            music = gameObject.AddComponent<Music>();
            music.audioSource = gameObject.AddComponent<AudioSource>();
            music.audioSource.loop = true;
        }

        return music;
    }
}
