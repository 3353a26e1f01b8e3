/*
 * Loading job repeated for a number of runs taken from balance.payCount[1]. Each time a worker
 * finishes, a two-second loading timer runs with a progress bar. The job then returns to Waiting,
 * and the trolley shows cargo boxes in proportion to loads done. After the last run the trolley is
 * sent off and the job is marked ended.
 */
using UnityEngine;

public class JobTrolley : Job
{
    const float TIME_LOADING = 2;

    int countRun;
    int countGoods;

    float timerLoading;

    public bool gotoOffice;

    Trolley trolley;
    public GUITimerWork guiTimer;
    public string lTagGoods;

    public Trolley moreTrolley;

    protected override void Awake()
    {
        base.Awake();
        // countRun counts down from payCount[1] while countGoods counts up, so their sum stays
        // equal to it.
        countRun = balance.payCount[1];
    }

    protected override void Start()
    {
        // A trolley set on this job overrides the shared static one.
        if (moreTrolley == null)
        {
            trolley = Trolley._this;
        }
        else
        {
            trolley = moreTrolley;
        }

        base.Start();

        guiTimer.Show = false;
    }

    public override void WorkerStartJob(Worker worker)
    {
        base.WorkerStartJob(worker);
    }

    protected override void Update()
    {
        base.Update();

        if (timerLoading > 0)
        {
            timerLoading -= Time.deltaTime;

            if (timerLoading <= 0)
            {
                timerLoading = 0;

                Status = JobStatus.Waiting;
                guiTimer.Show = false;

                {
                    // Boxes are scaled to ten; for example, 3 of 4 loads gives 7.5, shown as 7
                    // boxes.
                    float showBoxes = ((float)countGoods / balance.payCount[1]) * 10;
                    trolley.ShowCargoBoxes((int)showBoxes);
                }

                if (countRun == 0)
                {
                    trolley.Go();
                    Status = JobStatus.JobEnd;
                }

                EventEndJob();
            }

            // Progress runs from 0 to 1 over the two seconds, and ends at exactly 1 because the
            // timer is clamped to zero.
            guiTimer.SetSize(1 - timerLoading / TIME_LOADING);
        }
    }

    public override void WorkerEndJob()
    {
        base.WorkerEndJob();

        // Status stays None until the loading timer expires and sets it again.
        Status = JobStatus.None;
        countGoods++;
        countRun--;
        timerLoading = TIME_LOADING;
        guiTimer.Activate(null);
    }

    public override string GetDescriptions()
    {
        string ret = Localization.GetText(lTagGoods) + "\n";
        // Remaining loads are payCount[1] minus countGoods.
        ret += Localization.GetText("(LEFT)P") + " " + (balance.payCount[1] - countGoods).ToString() + Localization.GetText("(LEFT)2");

        return ret;
    }

    /// <summary>
    /// Ordering value equals the runs still to do.
    /// </summary>
    public override int GetStadiaOrder
    {
        get
        {
            return countRun;
        }
    }
}
