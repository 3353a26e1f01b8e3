/*
 * A factory with zero-based upgrade levels that, once not under repair, runs production cycles.
 * Update adds time until balance.timerWorkingFactory is reached and no cargo is out, then shows
 * one cargo box per level (cargo 0 to level), stops smoke and shows the finished marker and, below
 * the top level, the upgrade arrow. When the cargo is collected and no upgrade runs, the next
 * cycle starts. A worker taking the job between cycles upgrades it: WorkerStartJob raises level
 * and WorkerEndJob applies that level's balance and plates. Under repair, input goes to the base
 * class and EndRepair starts the first cycle.
 */
using UnityEngine;

public class JobFactory : JobRepair
{
    public Renderer[] factoryWorkEnd;

    public Renderer[] factoryUpdPlask;

    public AudioClip clipWorking;

    public AudioClip clipWorkEnd;

    public ParticleSystem[] fxSmoke;

    public Mesh infoDescriptionsProgress;

    public JobBuildingAnimation jobBuildingAnimation;

    public JobCargo[] cargo;

    public BalanceJob[] balanceUpdate;

    public Renderer updateArrow;

    public string lTagBroken;

    public string lTagUpdate;

    public string lTagLevel;

    bool working;

    bool updating;

    float timerWorking;

    int level;

    Transform _trUpdateArrow;

    float timerUpdateArrow;

    /// <summary>
    /// Highest zero-based level: a maximum of 3 gives levelMax 2, so levels run 0 to 2 and arrays
    /// indexed by level need levelMax + 1 entries.
    /// </summary>
    int levelMax;

    protected override void Start()
    {
        base.Start();

        if (typeJob == Jobs.Sawmill)
            levelMax = BalanceLevel._this.MaxLevelSawmill - 1;

        if (typeJob == Jobs.Quarry)
            levelMax = BalanceLevel._this.MaxLevelQuarry - 1;

        factoryWorkEnd[level].enabled = false;

        updateArrow.enabled = false;

        if (!repair)
        {
            working = true;

            SmokePlay = true;

            // A factory already at its top level is finished from the start.
            if (level == levelMax)
                Status = JobStatus.JobEnd;
        }
    }

    protected override void Update()
    {
        base.Update();

        if (!repair)
        {
            if (working)
            { 
                // The timer keeps counting while earlier cargo is still out, so the cycle ends on
                // the first frame after the cargo is collected.
                if ((timerWorking += Time.deltaTime) >= balance.timerWorkingFactory && !CargoIsShow)
                {
                    CargoShow();

                    timerWorking = 0;

                    working = false;

                    factoryWorkEnd[level].enabled = true;

                    Sound.Play(clipWorkEnd);

                    SmokePlay = false;

                    CloudPanel.UpdateEvent();

                    if (level < levelMax)
                        updateArrow.enabled = true;
                }
            }
            else if(!updating && !CargoIsShow && Status != JobStatus.WaitingOrderMultiClick && Status != JobStatus.WorkerMove)
            {
                updateArrow.enabled = false;

                factoryWorkEnd[level].enabled = false;

                working = true;

                SmokePlay = true;

                Sound.Play(clipWorking);

                CloudPanel.UpdateEvent();
            }
        }
    }

    public override float GetProgress()
    {
        // Fraction of the cycle, e.g. 3 s of 10 gives 0.3; it can exceed 1 while the cycle waits
        // for collection.
        return timerWorking / balance.timerWorkingFactory;
    }

    bool CargoIsShow
    {
        get
        {
            // Only boxes up to the current level count, so level 2 checks three boxes.
            for (int i = 0; i <= level; i++)
                if (cargo[i].Show)
                    return true;

            return false;
        }
    }

    void CargoShow()
    {
        for (int i = 0; i <= level; i++)
            cargo[i].Show = true;
    }

    public int GetLevel
    {
        get
        {
            return level;
        }
    }

    public float GetTimeWorking
    {
        get
        {
            return timerWorking / balance.timerWorkingFactory;
        }
    }

    bool SmokePlay
    {
        set
        {
            // Runs before the null check, so the building animation follows value even without
            // smoke systems.
            jobBuildingAnimation.Play(level, value);

            if (fxSmoke != null)
            {
                if (value)
                {
                    // Levels 0 and 1 use one smoke system; from level 2 the next one is added if
                    // the array has it, e.g. level 2 plays fxSmoke[2] and fxSmoke[3].
                    if (level == 0 || level == 1)
                        fxSmoke[level].Play();
                    else
                    {
                        fxSmoke[level].Play();

                        if (level + 1 < fxSmoke.Length)
                            fxSmoke[level + 1].Play();
                    }
                }
                else
                {
                    if (level == 0 || level == 1)
                        fxSmoke[level].Stop();
                    else
                    {
                        fxSmoke[level].Stop();

                        if (level + 1 < fxSmoke.Length)
                            fxSmoke[level + 1].Stop();
                    }
                }
            }
        }
    }

    public override void WorkerStartJob(Worker worker)
    {
        base.WorkerStartJob(worker);

        if (!repair)
        {
            updating = true;

            // Raised at the start of the upgrade, so WorkerEndJob and the visuals already use the
            // new level.
            level++;

            updateArrow.enabled = false;
        }
    }

    public override void WorkerEndJob()
    {
        base.WorkerEndJob();

        if (updating)
        {
            ControllerFx.Add(FxType.Dust, transform.position);

            // balanceUpdate is indexed by the new level and read only below the top, so it needs
            // levelMax entries.
            if (level < levelMax)
                balance = balanceUpdate[level];

            Sound.Play(clipRepairEnd);

            if (level == levelMax)
            {
                Status = JobStatus.JobEnd;

                EventEndJob();
            }

            updating = false;

            // All plates, markers and animations are cleared over factoryWorkEnd's length before
            // the new level's plate is shown; factoryUpdPlask must be at least as long.
            for (int i = 0; i < factoryWorkEnd.Length; i++)
            {
                factoryUpdPlask[i].enabled = false;

                factoryWorkEnd[i].enabled = false;

                jobBuildingAnimation.Show(i, false);
            }

            factoryUpdPlask[level].enabled = true;

            // Cargo left from the last cycle keeps the finished marker and arrow at the new level.
            if (CargoIsShow)
            {
                factoryWorkEnd[level].enabled = true;

                if (level < levelMax)
                    updateArrow.enabled = true;
            }

            CloudPanel.UpdateEvent();
        }
    }

    protected override void EndRepair()
    {
        base.EndRepair();

        working = true;

        SmokePlay = true;

        Sound.Play(clipWorking);

        CloudPanel.UpdateEvent();

        // With a single level (levelMax 0) the job ends as soon as the repair does.
        if (level == levelMax)
        {
            Status = JobStatus.JobEnd;

            EventEndJob();
        }
    }

    public override void ClickOn()
    {
        if (!repair)
        {
            // Once repaired, clicks are ignored during production, so upgrades start only between
            // cycles.
            if (!working)
                base.ClickOn();
        }
        else
            base.ClickOn();
    }

    public override void PushingOn()
    {
        if (!repair)
        {
            bool fauling = false;

            // The pointer is shown in its failed form when the work center reports any message
            // other than None or production is running.
            if (BuildingWorkCenter._this.TestWorkerTo(this) != WorkerMessages.None || working)
                fauling = true;

            if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick)
                ShowPointer(true, fauling);

            if (working)
                CloudPanel._this.ShowInfo(InfoType.Factory, this);
            else
            {
                if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick)
                    if (level < levelMax)
                        CloudPanel._this.ShowPrice(this);
                    else
                        CloudPanel._this.ShowInfo(InfoType.Factory, this);

                if (Status == JobStatus.JobEnd)
                    CloudPanel._this.ShowInfo(InfoType.FactoryMaxLevel, this);
            }
        }
        else
            base.PushingOn();
    }

    public override string GetDescriptionsTag()
    {
        if (repair)
            return lTagBroken; 

        return base.GetDescriptionsTag();
    }

    public override string GetDescriptions()
    {
        // Shows level + 1, so level 0 reads as 1; the upgrade hint is added only between cycles
        // and below the top level.
        string retText = Localization.GetText(lTagLevel) + " " + (level + 1);

        if (!working)
            if(level < levelMax)
                retText = retText + "\n" + Localization.GetText(lTagUpdate);

        return retText;
    }
}
