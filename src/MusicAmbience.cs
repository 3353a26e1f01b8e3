/*
 * Lazily created ambience player with one looping AudioSource. Play starts a clip at a random
 * point, and SetVolume accepts only values from 0 to 1.
 */
using UnityEngine;

public class MusicAmbience : MonoBehaviour
{
    private bool playing;
    private static MusicAmbience _instance;

    public static MusicAmbience Instance {
        get {
            if (_instance == null)
            {
                // Unlike Music, this object is not marked DontDestroyOnLoad, so it is destroyed
                // with the scene and the next access builds a new one.
                _instance = new GameObject("MusicAmbience").AddComponent<MusicAmbience>();
				_instance.gameObject.AddComponent<AudioSource>();
                _instance.GetComponent<AudioSource>().loop = true;
            }
            return _instance;
        }
    }

    private void Awake()
    {
        useGUILayout = false;
    }

    private void Start()
    {
        SetVolume = Profile.GetFloat(Profile.Keys.VolumeMusic);
    }

    public void Play(AudioClip clip)
    {
        // playing is set here and never cleared by this class.
        playing = true;
        GetComponent<AudioSource>().clip = clip;
        GetComponent<AudioSource>().time = Random.Range(0f, clip.length);
        GetComponent<AudioSource>().Play();
    }

    public float SetVolume {
        set {
            if (value <= 1.0f && value >= 0.0f)
            {
                GetComponent<AudioSource>().volume = value;
                // At 0.1 or below the source is muted, and above that it is unmuted.
                if (value <= 0.1 && !GetComponent<AudioSource>().mute)
                {
                    Mute = true;
                }
                if (value > 0.1 && GetComponent<AudioSource>().mute)
                {
                    Mute = false;
                }
            }
        }
    }

    public bool Mute {
        set {
            GetComponent<AudioSource>().mute = value;
        }
    }

    public bool Playing
    {
        get {
            return playing;
        }
    }
}
