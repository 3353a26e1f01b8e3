/*
 * Job that starts out ended and reopens when its stopper reports a train, then shows a no-water
 * icon and waits for a worker. Finishing the work stops the icon, switches the stopper off and
 * latches the job as done, so it never reopens.
 */
using UnityEngine;

public class JobWaterTrainStop : Job
{
    public MeshRenderer badPlask;

    public AudioClip[] soundWorking;

    public TrainStopper stopper;

    bool endJob;

    public GameObject fxRepaer;
    public IcoPingPong icoNoWater;

    protected override void Start()
    {
        base.Start();
        // JobEnd here means idle until a train arrives, at which point Update switches the job to
        // Waiting.
        Status = JobStatus.JobEnd;
    }

    protected override void FxLoopHit()
    {
        base.FxLoopHit();

        Instantiate(fxRepaer, transform.position, new Quaternion());
    }

    protected override void Update()
    {
        base.Update();

        if (!endJob)
        {
            if (Status == JobStatus.JobEnd)
            {
                if (stopper.IsTrain)
                {
                    icoNoWater.Play = true;
                    Status = JobStatus.Waiting;
                }
            }
        }
    }

    public override void WorkerEndJob()
    {
        base.WorkerEndJob();
        Sound.Play(soundWorking);

        icoNoWater.Play = false;

        if (stopper != null)
        {
            stopper.activate = false;
        }

        // endJob latches, so later trains do not reopen the job.
        endJob = true;

        EventEndJob();
    }
}
