/*
 * End-of-level results panel. Start marks the level finished, hides everything and reads this
 * level's saved score before saving. When the pauseShowing countdown ends, Show fills six score
 * targets, enables the renders and effects, and Update counts each number up toward its target. In
 * timed mode without a red zone, a star shrinks in and jolts the panel. The button hides the panel
 * and loads the next level.
 */
using UnityEngine;

public class GUICongratulations : MonoBehaviour
{
    private const float TIMER_TO_SHOW = 2.0f;

    public MGUIButton button;
    public MGUINumberCollectionLine[] numbers;
    public Renderer[] text;
    public Renderer[] rendersHideOnEasy;
    public Renderer[] renders;
    public Renderer renderIsRecord;

    public AudioClip clipShock;
    public GameObject fxConfit;

    public bool pauseShowing;
    public float pauzeShowingTimer;

    public Transform starTransform;
    public Renderer starRender;
    public GameObject prefFxFireworksOnScreen;

    private Vector3 starStartSizePan;
    private bool starShow;
    private bool shock;

    private bool easyMode;
    private bool activate;

    private float[] numberTo;
    private float[] numberTic;

    private GameObject confit;

    private int oldScore;

    private Transform _transform;

    void Start()
    {
        ControllerRent._this.FinishedLevel();

        _transform = transform;
        _transform.localPosition = new Vector3(0.0f, transform.position.y, transform.position.z);
        numberTo = new float[6];
        numberTic = new float[6];
        button.eventPushOnButton += Click;
        Show = false;

        // Despite its name, this saves the panel's own scale, which Shock later dips below and
        // then eases back to.
        starStartSizePan = _transform.localScale;
        // The star starts at double scale and, in Update, shrinks by 15 units per second until x
        // reaches 4.
        starTransform.localScale = starTransform.localScale * 2.0f;
        starRender.enabled = false;

        // Read before Scenes.SaveDataLevel, so the record check in Show compares against the value
        // stored ahead of that call.
        oldScore = Scores.GetScoresOnLevel(Scenes.GetNomberLevel());

        Scenes.SaveDataLevel();
    }

    void Click(MGUIButton b)
    {
        Show = false;

        Scenes.NextLevelScene();
    }
	
	void Update () 
    {
        if (pauseShowing)
        {
            // Counts pauzeShowingTimer down and shows the panel when it reaches zero, only once,
            // since pauseShowing is then cleared.
            if ((pauzeShowingTimer -= Time.deltaTime) <= 0.0f)
            {
                Show = true;
                pauseShowing = false;
            }
        }

        if (activate)
        {
            for (int i = 0; i < numberTo.Length; i++)
            {
                // Easy mode skips entries 2 and 3, the fast-game and free-time scores, which
                // EasyMode clears.
                if (easyMode && i >= 2 && i <= 3) continue;

                if (numberTic[i] < numberTo[i])
                {
                    // Lerp moves 3·dt of the remaining gap per frame: with a target of 100 at 50
                    // fps the value goes from 0 to 6, then to 11.64. The display reads 100 once
                    // the value is within 0.5 of it.
                    numberTic[i] = Mathf.Lerp(numberTic[i], numberTo[i], 3.0f * Time.deltaTime);
                    numbers[i].SetNumber(Mathf.RoundToInt(numberTic[i]));
                }
            }
            if (starShow)
            {
                if (starTransform.localScale.x > 4.0f)
                {
                    float de = 15.0f * Time.deltaTime;
                    starTransform.localScale = starTransform.localScale - new Vector3(de, de, de);
                    // The scale crosses 4 only once per show, so Shock runs once and the outer
                    // check stays false afterwards.
                    if (starTransform.localScale.x <= 4.0f)
                    {
                        Shock();
                    }
                }

                if (shock)
                {
                    _transform.localScale = Vector3.Lerp(_transform.localScale, starStartSizePan, 2.0f * Time.deltaTime);
                }
            }
        }
	}

    private void Shock()
    {
        Sound.Play(clipShock);
        shock = true;
        // Dips the panel 0.1 below its saved scale on each axis; Update then eases it back by 2·dt
        // of the gap per frame.
        _transform.localScale = starStartSizePan - new Vector3(0.1f, 0.1f, 0.1f);
    }

    private bool Show
    {
        set
        {
            activate = value;
            if (value)
            {
                ScanScores();
            }
            else
            {
                CleraScores();
            }

            button.BlockButton = !value;

            foreach (Renderer r in renders)
            {
                r.enabled = value;
            }

            if (!value)
            {
                foreach (MGUINumberCollectionLine num in numbers)
                {
                    num.Clear();
                }
            }
            else
            {
                foreach (MGUINumberCollectionLine num in numbers)
                {
                    // Shows 0 at once; Update counts each line up to its score.
                    num.SetNumber(0);
                }
            }

            // text[0] shows in easy mode or when the red zone was reached, and text[1] shows when
            // a timed level ended before it; both are off while the panel is hidden.
            text[0].enabled = text[1].enabled = false;
            if (value && easyMode)
            {
                EasyMode();
                text[0].enabled = value;
            }

            if (value && !easyMode)
            {
                text[GUILevelTimer.GetRedZone() ? 0 : 1].enabled = value;
                if (!GUILevelTimer.GetRedZone())
                {
                    starRender.enabled = true;
                    starShow = true;
                    Instantiate(prefFxFireworksOnScreen);
                }
                else starRender.enabled = false;
            }

            renderIsRecord.enabled = false;
            // Only a current total strictly above the old saved score counts as a record.
            if (value && Scores.IsLevelRecord(oldScore))
            {
                renderIsRecord.enabled = true;
            }

            if (value)
            {
                confit = Instantiate(fxConfit);
            }
            else
            {
                if (confit != null) Destroy(confit);
            }

            GetComponent<Collider>().enabled = value;
        }
    }

    private void CleraScores()
    {
        for (int i = 0; i < numberTo.Length; i++)
        {
            numberTo[i] = 0;
            numberTic[i] = 0;
        }
    }

    private void ScanScores()
    {
        // Entries 0 to 3 are level, free goods, fast game and free time; 4 is their total for the
        // current mode and 5 is the saved global sum.
        numberTo[0] = Scores.GetScores(ScoresType.Level);
        numberTo[1] = Scores.GetScores(ScoresType.FreeGoods);
        numberTo[2] = Scores.GetScores(ScoresType.FastGame);
        numberTo[3] = Scores.GetScores(ScoresType.FreeTime);
        if (!easyMode)
        {
            numberTo[4] = Scores.GetScores(ScoresType.NewCalcLevel);
        }
        else
        {
            numberTo[4] = Scores.GetScores(ScoresType.NewCalcLevelNoTime);
        }
        numberTo[5] = Scores.GetScores(ScoresType.Global);

        for (int i = 0; i < numberTo.Length; i++)
        {
            numbers[i].SetNumber(Mathf.RoundToInt(numberTic[i]));
        }
    }

    private void EasyMode()
    {
        foreach (Renderer r in rendersHideOnEasy)
        {
            r.enabled = false;
        }

        numbers[2].Clear();
        numbers[3].Clear();
    }

    public static void Activate()
    {
        GameObject go = new GameObject();
        GUICongratulations gui = go.GetComponent<GUICongratulations>();
        gui.easyMode = Profile.GetBool(Profile.Keys.GameModeNoTime, true);
        gui.pauseShowing = true;
        gui.pauzeShowingTimer = TIMER_TO_SHOW;
        
        ControllerMusic.Win();
    }
}
