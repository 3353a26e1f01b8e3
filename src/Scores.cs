/*
 * Level score keeping. AddOnLevel adds to a running counter shown in a Text until the level is
 * finished. GetScores derives the other parts from Bank, GUILevelTimer and the saved per-level
 * scores. Composite types add parts together, using either the timed set or the no-time set.
 * Record checks compare a saved level score with the current total.
 */
using UnityEngine;
using UnityEngine.UI;


public class Scores : MonoBehaviour
{
    private static int SCORE_FASTGAME = 100;
    private static int SCORE_FULLTIME = 100;
    private static int SCORE_GOODS = 5;

    public Text title;
    public Text num;

    int scoresOnLevel;

    static Scores _this;

    void Awake()
    {
        _this = this;
    }
    
	void Start () 
    {
        title.text     = Localization.GetText("SCORE");
        num.text       = scoresOnLevel.ToString();
	}

    void OnDestroy()
    {
        _this = null;
    }

    public static void AddOnLevel(int scores)
    {
        if (!ControllerRent._this.IsFinishedLevel())
        {
            _this.scoresOnLevel += scores;
            _this.num.text = _this.scoresOnLevel.ToString();
        }
    }

    public static int GetScores(ScoresType t)
    {
        // Without an instance, Level matches none of the branches below and returns 0.
        if (_this != null && t == ScoresType.Level)
        {
            return _this.scoresOnLevel;
        }

        if (t == ScoresType.FreeGoods)
        {
            int goodsScore = 0;
            foreach (int val in Bank.GetList.Values)
            {
                // Every unit held scores 5, so 4 of one good and 6 of another give 50.
                goodsScore += val * SCORE_GOODS;
            }
            return goodsScore;
        }

        if (t == ScoresType.FastGame)
        {
            // Gives 100 only when the timer never reached the red zone and no-time mode is off.
            return GUILevelTimer.GetRedZone() || Profile.GetBool(Profile.Keys.GameModeNoTime, true) ? 0 : SCORE_FASTGAME;
        }

        if (t == ScoresType.FreeTime)
        {
            // Uses the elapsed fraction of the level time: 30 s of 60 gives 100 × 0.5 = 50,
            // truncated toward zero by the cast.
            return (int)(SCORE_FULLTIME * (1.0f - GUILevelTimer.GetFullTimeEnd()));
        }

        if (t == ScoresType.Global)
        {
            int[] scores = Profile.GetLineInt(Profile.Keys.LevelScores, true);
            int global = 0;
            foreach (int levelScore in scores) 
            {
                global += levelScore;
            }
            return global;
        }

        if (t == ScoresType.NewCalcLevel)
        {
            // Sum of the level, goods, fast-game and free-time parts, for example 120 + 50 + 100 +
            // 50 = 320.
            return Scores.GetScores(ScoresType.Level) +
                    Scores.GetScores(ScoresType.FreeGoods) +
                    Scores.GetScores(ScoresType.FastGame) +
                    Scores.GetScores(ScoresType.FreeTime);
        }

        if (t == ScoresType.NewCalcGlobal)
        {
            return Scores.GetScores(ScoresType.NewCalcLevel) +
                    Scores.GetScores(ScoresType.Global);
        }

        if (t == ScoresType.NewCalcLevelNoTime)
        {
            return Scores.GetScores(ScoresType.Level) +
                    Scores.GetScores(ScoresType.FreeGoods);
        }

        if (t == ScoresType.NewCalcGlobalNoTime)
        {
            return Scores.GetScores(ScoresType.NewCalcLevelNoTime) +
                    Scores.GetScores(ScoresType.Global);
        }

        return 0;
    }

    public static int GetScoresOnThisLevel()
    {
        int scores = 0;
        if (!Profile.GetBool(Profile.Keys.GameModeNoTime, true))
        {
            scores = Scores.GetScores(ScoresType.NewCalcLevel);
        }
        else
        {
            scores = Scores.GetScores(ScoresType.NewCalcLevelNoTime);
        }

        return scores;
    }

    public static int GetGlobalScores()
    {
        return GetScores(ScoresType.Global);
    }

    public static int GetScoresOnLevel(int l)
    {
        // Levels are numbered from 1, so level 3 reads element 2 of the saved array.
        return Profile.GetLineInt(Profile.Keys.LevelScores, true)[l - 1];
    }

    public static bool IsLevelRecord()
    {
        int scoresOldLimit = GetScoresOnLevel(Scenes.GetNomberLevel());
        int scoresNow = GetScoresOnThisLevel();
        // Only a strictly higher current total counts as a record.
        return scoresOldLimit < scoresNow ? true : false;
    }

    public static bool IsLevelRecord(int oldS)
    {
        int scoresNow = GetScoresOnThisLevel();
        return oldS < scoresNow ? true : false;
    }
}
