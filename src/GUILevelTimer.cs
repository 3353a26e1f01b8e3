/*
 * Level countdown, shown as a green bar and then as a red bar lasting 15% of the level time, after
 * which the level ends with the TimeOver panel. Counting runs only when the level has a timer,
 * no-time mode is off, the player has clicked to start and HelpController is inactive. Static
 * accessors let scores and other scripts read the red-zone flag and the remaining and elapsed
 * time. Some accessors return defaults without an instance; others need one.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUILevelTimer : MonoBehaviour 
{
    private const float PROCENT_TIMER_TO_RED = 0.15f;
    public bool goTimer = true;
    public Image lineGreen;
    public Image lineRed;
    public GameObject panel;
    public GameObject uiFonClickToStart;
    public Text textTime;

    private float timer;
    private float fullTimer;
    private float maxTimer;
    private float maxTimerRed;
    private bool redZone;

    private bool clickToStart;
    private bool activateClickToStart;
    private float timerTOClickToStart;
    private bool isGameModeNoTime;
    private bool isGameOver;

    private static GUILevelTimer _this;

    void Awake()
    {
        _this = this;
    }

    void OnDestroy()
    {
        _this = null;
    }

	void Start () 
    {
        isGameModeNoTime = Profile.GetBool(Profile.Keys.GameModeNoTime, true);
        textTime.text = Localization.GetText("TIME");
        maxTimer = BalanceLevel._this.timer;
        // With a 60 s level the red phase lasts 9 s, so the player has 69 s in total.
        maxTimerRed = BalanceLevel._this.timer * PROCENT_TIMER_TO_RED;
        timer = maxTimer;
        goTimer = BalanceLevel._this.isTimer;
        if (goTimer)
        {
            goTimer = !Profile.GetBool(Profile.Keys.GameModeNoTime, true);
        }
        panel.SetActive(goTimer);
        // Without an active help sequence, input is cleared and click-to-start is armed at once;
        // otherwise it waits for an ActivateClickToStart call.
        if (!HelpController.Activate())
        {
            ActivateClickToStart();
        }
	}

	void Update () 
    {
        if (activateClickToStart && !clickToStart)
        {
            // Ignores input for the first 0.2 s after arming; the sum grows every frame because it
            // is evaluated before AnyKey.
            if ((timerTOClickToStart += Time.deltaTime) >= 0.2f &&
                ControllerInput.AnyKey)
            {
                // Clearing input and job hover keeps the starting click from also reaching a job.
                ControllerInput.Clear();
                JobController._this.ClearPushing();
                clickToStart = true;
            }
        }

        if (BalanceLevel._this.isTimer && goTimer && clickToStart && !HelpController.Activate())
        {
            if (timer > 0.0f)
            {
                timer -= Time.deltaTime;
                fullTimer += Time.deltaTime;
                // Clamped so the fill amount never goes below 0.
                if (timer <= 0.0f)
                {
                    timer = 0.0f;
                }

                if (!redZone)
                {
                    lineGreen.fillAmount = timer / maxTimer;
                }
                else
                {
                    lineRed.fillAmount = timer / maxTimerRed;
                }

                // Green reaching 0 switches to red and refills timer; red reaching 0 ends the
                // level, and timer staying at 0 stops further counting.
                if (timer <= 0.0f)
                {
                    if (!redZone)
                    {
                        LevelRedTime();
                    }
                    else
                    {
                        EndLevelTime();
                    }
                }
            }
        }
    }

    private void EndLevelTime()
    {
        isGameOver = true;
        goTimer = false;
        ControllerMusic.GameOver();
        UIPanelLoader.LoadPanel(UIPanels.TimeOver);
    }

    private void LevelRedTime()
    {
        ControllerMusic.TimeOver();
        redZone = true;
        lineRed.color = Color.red;
        timer = maxTimerRed;
    }

    public static bool GetRedZone()
    {
        if (_this != null)
        {
            return _this.redZone;
        }
        return false;
    }

    public static float GetTimer()
    {
        if (_this != null)
        {
            return _this.timer;
        }
        return 0f;
    }

    public static float GetFullTimeEnd()
    {
        if (_this != null)
        {
            // Includes red-zone time, so the result passes 1 after the green bar empties: 66 s on
            // a 60 s level gives 1.1.
            return _this.fullTimer / BalanceLevel._this.timer;
        }
        return 0f;
    }

    public static void StopTimer()
    {
        if (_this != null)
        {
            _this.goTimer = false;
        }
    }

    public static bool ClickToStart
    {
        get
        {
            return _this.clickToStart;
        }
    }

    public static bool IsGameModeNoTime
    {
        get
        {
            return _this.isGameModeNoTime;
        }
    }

    public static void ActivateClickToStart()
    {
        ControllerInput.Clear();
        _this.activateClickToStart = true;
    }

    public static void SkipClickToStart()
    {
        _this.clickToStart = true;
    }

    public static bool IsGameOver
    {
        get 
        {
            return _this.isGameOver;
        }
    }
}
