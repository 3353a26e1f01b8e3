/*
 * Per-job tuning read through a worker's job: walk animations, whether the worker carries cargo
 * home, how it is turned or placed at the job point, and its working animation.
 */
using UnityEngine;

public class BalanceJob : PriceBarter
{
    public WorkerAnimation animRunToJo = WorkerAnimation.run,
        animRunToHome = WorkerAnimation.run;
    public float timeForJob;
    public bool loopJob,
        hitLoop;
    public float hitLoopMaxTimer;
	public int hitLoopCountToEndJob;
    public float hitTimerPastEnd;

    public bool cargo, hideInPoint, rotateInPoint;
    public float rotateInPointY;
    public bool setInPoint;
    public WorkerAnimation animWorking;
    public int scores;

    public bool showTimerWork;
    public float timerWorkingFactory;
}
