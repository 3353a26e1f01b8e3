/*
 * Drives the rent train cycle: after a random wait, a timeline counts up to the balance length,
 * sounds a horn five seconds before the end and then sends the train. Update only advances while
 * the level timer has been clicked, rent is on, no semaphore repair is pending and the level is
 * not finished. After GoTrain the timeline stays stopped until StartTimer schedules a new random
 * wait. GetRate exposes progress from 0 to 1.
 */
using UnityEngine;

public class ControllerRent : MonoBehaviour {
	public static ControllerRent _this;

	float timeLine;
	float timerRndToMove;

	bool finished;
	bool isRndToMove;

	bool isRent;

	bool soundDistance;

	Train train;

    public BalanceGame balance;
    float rate;

    bool finishedLevel;

    void Awake()
    {
        _this = this;
    }

    void OnDestroy()
    {
        _this = null;
    }

	// Use this for initialization
	void Start () 
	{
		train = Train.Get ();
        isRent = BalanceLevel._this.isRent;
		if (isRent)
			GenerateRndTimeToMove ();
	}

    public AudioClip clipCoins, clipTootBig;
    void Update()
    {
        if (GUILevelTimer.ClickToStart && isRent && !BalanceLevel._this.SimaphoreRepair && !finishedLevel)
        {
            if (!finished && !isRndToMove)
            {
                timeLine += Time.deltaTime;
                if (timeLine >= balance._rentTimeLine)
                {
                    GoTrain();
                }
                else if (timeLine >= balance._rentTimeLine - 5 && !soundDistance)
                {
                    soundDistance = true;
                    Sound.Play(clipTootBig);
                }

                // rate is timeline progress; e.g. 30 s into a 60 s timeline gives 0.5.
                rate = (timeLine / balance._rentTimeLine);
            }

            if (isRndToMove)
            {
                timerRndToMove -= Time.deltaTime;
                if (timerRndToMove <= 0)
                {
                    isRndToMove = false;

                    // When the random wait ends, the timeline restarts from zero.
                    finished = false;
                    rate = 0;
                    timeLine = 0;
                }
            }
        }
    }

    public void EndRepaerSimaphore()
    {
        BalanceLevel._this.SimaphoreRepair = false;
        // Sets the timeline two seconds before departure and cancels any random wait, so the train
        // leaves about two seconds later; e.g. a 60 s line resumes at 58.
        timeLine = 	balance._rentTimeLine-2;
        rate = timeLine / 	balance._rentTimeLine;
        isRndToMove = false;
    }

    public static float GetRate { get { return _this.rate; } }

	public void ActivateRent()
	{
		BalanceLevel._this.isRent = true;
		isRent = true;
		// A full timeline makes the next Update call GoTrain at once, provided no random wait is
		// running and the other Update conditions hold.
		timeLine = balance._rentTimeLine;
	}

	public void GoTrain()
	{
        finished = true;
		soundDistance = false;
		train.Go ();
	}

	public bool Stop()
	{
		return finished;
	}

    public void FinishedLevel()
    {
        finishedLevel = true;
    }
    public bool IsFinishedLevel() { return finishedLevel; }

    public void StartTimer()
    {
        GenerateRndTimeToMove();
    }

    void GenerateRndTimeToMove()
	{
        timerRndToMove = Random.Range(balance._rentMinRndTimeToMove, balance._rentMaxRndTimeToMove);
		isRndToMove = true;
        finished = false;
	}

	public void StartMoveTrainOnLevel()
	{
	}

	public void PayRent()
	{
        Sound.Play(clipCoins);
        // The parameterless GetRentOnLevel passes path 1, so this always pays the first railroad
        // rent.
        Bank.IncGoods(Goods.Cash, BalanceLevel._this.GetRentOnLevel());
	}

    public static ControllerRent Get()
    {
        // FindGameObjectWithTag returns null when no object has the Rent tag, so this then throws.
        return GameObject.FindGameObjectWithTag("Rent").GetComponent<ControllerRent>();
    }
}
