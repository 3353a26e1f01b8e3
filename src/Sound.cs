/*
 * Plays one-shot effects through a lazily created object with one AudioSource, dropping any clip
 * requested again within a short pause of its last play. SoundBase overloads look the clip up in
 * ControllerSound's table by the enum's integer value, and array overloads pick one entry at
 * random.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sound : MonoBehaviour
{
    private const float PAUSE_DEFAULT = 0.05f;
    private static Sound _instance;
    /// <summary>
    /// -99 means the saved volume has not been read yet; Play or Start loads it from Profile.
    /// </summary>
    static float volume = -99;

    /// <summary>
    /// Last play time of each clip, in seconds since startup.
    /// </summary>
    private Dictionary<AudioClip, float> pauseSound = new Dictionary<AudioClip, float>();

    private static Sound instance {
        get {
            if (_instance == null)
            {
                GameObject gameObject = new GameObject("Sound");
                _instance = gameObject.AddComponent<Sound>();
                gameObject.AddComponent<AudioSource>();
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
        volume = Profile.GetFloat(Profile.Keys.VolumeSound);
        GetComponent<AudioSource>().volume = volume;
    }

    public static void Play(SoundBase clip)
    {
        Play(ControllerSound._this.soundBase[(int)clip], PAUSE_DEFAULT);
    }

    public static void Play(SoundBase[] clips)
    {
        int rnd = UnityEngine.Random.Range(0, clips.Length);
        Play(ControllerSound._this.soundBase[(int)clips[rnd]], PAUSE_DEFAULT);
    }

    public static void Play(AudioClip clip)
    {
        Play(clip, PAUSE_DEFAULT);
    }

    public static void Play(AudioClip[] clips)
    {
        int rnd = UnityEngine.Random.Range(0, clips.Length);
        Play(clips[rnd], PAUSE_DEFAULT);
    }

    public static void Play(AudioClip audio, float pause)
    {
        bool playBool = false;
        if (instance.pauseSound.ContainsKey(audio))
        {
            // With the default 0.05 s pause, after a play at 10.00 a request at 10.03 is dropped
            // and one at 10.06 plays.
            if (Time.realtimeSinceStartup > instance.pauseSound[audio] + pause)
            {                
                playBool = true;
                instance.pauseSound.Remove(audio);
            }
        }
        else
        {
            playBool = true;
        }
        if (volume == -99)
        {
            volume = Profile.GetFloat(Profile.Keys.VolumeSound);
        }
        // At 0.03 or below nothing plays, and the clip's last play time is left unchanged.
        if (volume <= 0.03)
        {
            playBool = false;
        }
        if (playBool)
        {
            if (!instance.pauseSound.ContainsKey(audio))
            {
                
                instance.pauseSound.Add(audio, Time.realtimeSinceStartup);
            }
            else
            {
                instance.pauseSound[audio] = Time.realtimeSinceStartup;
            }
            // PlayOneShot lets this clip overlap sounds already playing on the same source.
            instance.GetComponent<AudioSource>().PlayOneShot(audio);
        }
    }

    public static float SetVolume
    {
        set {
            // Values outside 0 to 1 are ignored. The static volume is also updated, so Play's
            // silence check follows it.
            if (value <= 1.0f && value >= 0.0f)
            {
                instance.GetComponent<AudioSource>().volume = value;
                volume = value;
            }
        }
    }

    public static float GetVolume
    {
        get {
            // Returns -99 until the volume has been loaded or set.
            return volume;
        }
    }

    public static bool Mute
    {
        set {
            instance.GetComponent<AudioSource>().mute = value;
        }
    }
}
