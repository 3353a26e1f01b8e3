/*
 * Repairable job that plays a working sound when a worker starts on it after repair. At the end of
 * repair it either plays a water sound or shows a no-water icon and stays ended.
 */
using UnityEngine;

public class JobWell : JobRepair
{
    public AudioClip clipWorking;
    public AudioClip clipWaterIs;

    public bool notWaterPastRepaer;
    public Renderer icoNoWater;

    public override void WorkerStartJob(Worker worker)
    {
        base.WorkerStartJob(worker);

        if (!repair)
        {
            Sound.Play(clipWorking);
        }
    }

    protected override void EndRepair()
    {
        base.EndRepair();

        // Wells flagged this way end in the closed state; EventEndJob is raised in both cases.
        if (notWaterPastRepaer)
        {
            icoNoWater.enabled = true;
            Status = JobStatus.JobEnd;
        }
        else
        {
            Sound.Play(clipWaterIs);
        }

        EventEndJob();
    }
}
