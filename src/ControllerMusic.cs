/*
 * Plays the scene's background music through the shared Music object. Menu and History themes only
 * start their clip in Start, and only when nothing is playing yet. The other themes start a
 * looping cycle of stages and a matching ambience clip through MusicAmbience. ActivateStadia is
 * the one place that switches stage, plays or stops the track and sets how long the stage lasts.
 * The Cikl methods, called each frame from Update, advance timer and call it again when that time
 * runs out. Other code triggers end-of-round music through static methods that reach the instance
 * via _this, which is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;

public class ControllerMusic : MonoBehaviour 
{
	public enum MusicTheme
	{
		Menu = 0,
		GamePlaySummer,
		GamePlayWinter,
		GamePlayDesert,
        History
	}
	/// <summary>
	/// Set in the inspector; Menu and History skip the whole stage cycle, and any other value also
	/// picks the gameplay clip and the ambience clip.
	/// </summary>
	public MusicTheme theme;

	/// <summary>
	/// Only Gameplay, Slow and AmbiencePause have timed exits in Update; every other stage lasts
	/// until another stage is activated.
	/// </summary>
	public enum MusicStadia
	{
		Gameplay = 0, 
		TimeOver,
		GameOver,
		Win,
		Slow,
		AmbiencePause,
        AmbienceOnly
	}
	//использовать или нет вызов остановки быстрой
	public bool stopInEndScene;
    public bool startSlowClip;
	//использует случайное смещение при первом запуске
	public bool rndTimeStart;
    public AudioClip clipMenu;
	public AudioClip clipGamePlaySummer;
	public AudioClip clipGamePlayWinter;
	public AudioClip clipGamePlayDesert;
    public AudioClip clipHistory;
	public AudioClip clipTimeOver;
	public AudioClip clipGameOver;
	public AudioClip clipWin;
	public AudioClip clipSlow;
	public AudioClip clipAmbienceSummer;
	public AudioClip clipAmbienceWinter;
	public AudioClip clipAmbienceDesert;
	private Music music;
	private MusicStadia stadiaGameplay;
	/// <summary>Время, прошедшее с начала текущей стадии.</summary>
	private float timer;
	private float timeToNextClip;
	private int clipsToPause; //1 означает что следующий трек еще будет играть, а затем будет выбор на паузу или на медленную
	/// <summary>
	/// False until the first ActivateStadia call, so the first gameplay clip starts with PlaySmooth
	/// and later ones use PlayReplace.
	/// </summary>
	private bool musicPlaying;
	
	/// <summary>
	/// Last instance to run Awake; the static methods reach the live controller through it.
	/// </summary>
	private static ControllerMusic _this;

	
	void Awake()
	{	
		_this = this;
		useGUILayout = false;

		music = Music.GetMusic();
	}

	void Start () 
	{		
		if(theme == MusicTheme.Menu)
		{
			if(!music.Playing) music.PlaySmooth(clipMenu, rndTimeStart, 1f);
		}
        if (theme == MusicTheme.History)
        {
            if (!music.Playing) music.PlaySmooth(clipHistory, rndTimeStart, 1f);
        }
		if((theme != MusicTheme.Menu) && (theme != MusicTheme.History))
		{
            if(startSlowClip)
            {
                ActivateStadia(MusicStadia.Slow);
            }
            else
            {
                ActivateStadia(MusicStadia.Gameplay);
            }
			if(theme == MusicTheme.GamePlayDesert) MusicAmbience.Instance.Play(clipAmbienceDesert);
			if(theme == MusicTheme.GamePlaySummer) MusicAmbience.Instance.Play(clipAmbienceSummer);
			if(theme == MusicTheme.GamePlayWinter) MusicAmbience.Instance.Play(clipAmbienceWinter);
		}
	}

	/// <summary>
	/// The checks run in this order within one frame, so a stage switched by an earlier method
	/// already gets this frame's deltaTime in a later one, e.g. AmbiencePause turning into Slow
	/// inside CiklNaturePause.
	/// </summary>
	void Update()
	{
		if((theme != MusicTheme.Menu) && (theme != MusicTheme.History)) CiklNatureOnly();
		if((theme != MusicTheme.Menu) && (theme != MusicTheme.History)) CiklGameplay();
		if((theme != MusicTheme.Menu) && (theme != MusicTheme.History)) CiklNaturePause();
		if((theme != MusicTheme.Menu) && (theme != MusicTheme.History)) CiklSlow();
	}

	void OnDestroy()
	{
		_this = null;
		if(stopInEndScene && (music != null))
		{
			music.StopSmooth(1f);
		}
	}
	
	private void CiklNatureOnly()
	{
		if(stadiaGameplay == MusicStadia.AmbienceOnly) return;
	}
	
	private void CiklGameplay()
	{
		if(stadiaGameplay == MusicStadia.Gameplay)
		{
			if((timer += Time.deltaTime) >= timeToNextClip)
			{
				ActivateStadia(MusicStadia.Gameplay);
			}
		}
	}
	
	private void CiklNaturePause()
	{
		if(stadiaGameplay == MusicStadia.AmbiencePause)
		{
			if((timer += Time.deltaTime) >= timeToNextClip)
			{
				ActivateStadia(MusicStadia.Slow);
			}
		}
	}
	
	private void CiklSlow()
	{
		if(stadiaGameplay == MusicStadia.Slow)
		{
			if((timer += Time.deltaTime) >= timeToNextClip)
			{
				ActivateStadia(MusicStadia.Gameplay);
			}
		}
	}
	
	private void ActivateStadia (MusicStadia s)
	{
		timer = 0;

		// clipsToPause alternates between 0 and 1: from 0 it becomes 1 and a gameplay clip plays;
		// from 1 it drops to 0 and the stage becomes AmbiencePause or Slow with equal odds, since
		// Random.Range(0, 2) gives 0 or 1. The cycle is gameplay, then slow or silence followed by
		// slow, then gameplay again.
		if(s == MusicStadia.Gameplay)
		{
			if(clipsToPause == 0) clipsToPause = 1;
			else
			{
				clipsToPause --;
				if(clipsToPause == 0)
				{
					if(Random.Range(0, 2) == 0) s = MusicStadia.AmbiencePause;
					else s = MusicStadia.Slow;
				}
			}
		
			if(s == MusicStadia.Gameplay)
			{				
				AudioClip curClip = null;
				
				if(theme == MusicTheme.GamePlaySummer) curClip = clipGamePlaySummer;
				if(theme == MusicTheme.GamePlayDesert) curClip = clipGamePlayDesert;
				if(theme == MusicTheme.GamePlayWinter) curClip = clipGamePlayWinter;
				
                if (musicPlaying) music.PlayReplace(curClip, false, 0.2f);
                else music.PlaySmooth(curClip, false, 0.2f);
					
				// The stage lasts 1 to 2 clip lengths, e.g. a 90 s clip gives 90 to 180 s before
				// the next Gameplay activation.
				timeToNextClip = curClip.length * Random.Range(1f, 2f);			
			}
		}
		if(s == MusicStadia.Slow)
		{
			if(music.Playing)
                music.PlayReplace(clipSlow, false, 0.2f);
            else
                music.PlaySmooth(clipSlow, false, 0.2f);
			timeToNextClip = clipSlow.length * Random.Range(0.8f, 1.2f);
		}
		if(s == MusicStadia.AmbiencePause)
		{
			music.StopSmooth(1f);
			timeToNextClip = Random.Range(3f, 10f);
		}
		// The end stages set no timeToNextClip and have no Cikl method, so their clip stays until
		// another stage is activated.
		if(s == MusicStadia.GameOver)
		{
			if(music.Playing)
                music.PlayReplace(clipGameOver, false, 1f);
            else
			    music.PlaySmooth(clipGameOver, false, 1f);
		}
		if(s == MusicStadia.TimeOver)
		{
			if(music.Playing)
                music.PlayReplace(clipTimeOver, false, 1f);
            else
                music.PlaySmooth(clipTimeOver, false, 1f);
		}
		if(s == MusicStadia.Win)
		{
			if(music.Playing)
                music.PlayReplace(clipWin, false, 1f);
            else
                music.PlaySmooth(clipWin, false, 1f);
		}
		if(s == MusicStadia.AmbienceOnly)
		{
			music.StopSmooth(1f);
		}
		
        musicPlaying = true;
		stadiaGameplay = s;
	}

	#region public statics -------------------------------
	public static void StopSmooth ()
	{
		if(_this != null)
            _this.music.StopSmooth(1f);
	}
	
	public static void ExitGame ()
	{
		if(_this != null)
			_this.music.StopSmooth(1f);
	}
	
	public static void GameOver()
	{
		if(_this != null)
        {
            // Skipping a repeated call keeps the end clip from being restarted when the same event
            // is reported more than once.
            if( _this.stadiaGameplay != MusicStadia.GameOver)
                _this.ActivateStadia(MusicStadia.GameOver);            
        }
	}
	
	public static void TimeOver()
	{
		if(_this != null)
        {            
            if(_this.stadiaGameplay != MusicStadia.TimeOver)
                _this.ActivateStadia(MusicStadia.TimeOver);
		}
	}
	
	public static void Win()
	{
		if(_this != null)
        {
            if( _this.stadiaGameplay != MusicStadia.Win)
                _this.ActivateStadia(MusicStadia.Win);
        }
	}
	
	public static void NatureOnlyOn()
	{
		if(_this.theme != MusicTheme.Menu) _this.ActivateStadia(MusicStadia.AmbienceOnly);
	}
	
	public static void NatureOnlyOff()
	{
		if(_this.theme != MusicTheme.Menu) 
		{
			_this.ActivateStadia(MusicStadia.Gameplay);
			// Reset after activation, so the next Gameplay activation counts as a first clip and
			// plays gameplay music again instead of a break.
			_this.clipsToPause = 0;
		}
	}
	#endregion
}
