/*
 * Repair job worked stage by stage, where each stage has its own damage mesh, worker point,
 * rotation and effect point. Finishing a stage hides its mesh, points the worker at the next stage
 * and returns the job to Waiting until no stages are left.
 */
using UnityEngine;

public class JobWallLine : Job
{
    public MeshRenderer[] repairPlask;

    public AudioClip[] soundHit;
    public GameObject fxRepaer;
    public AudioClip clipEndStadia;
    public Transform[] pointsInMove;
    public float[] pointRotateIn;
    public Transform[] pointsFxIn;
    public MeshRenderer plaskRepaer;

    int repair;

    protected override void Start()
    {
        base.Start();
        // The worker's first target is the point of stage 0.
        inMove = pointsInMove[repair];
    }

    protected override void FxLoopHit()
    {
        base.FxLoopHit();

        Sound.Play(soundHit);

        Instantiate(fxRepaer, pointsFxIn[repair].position, new Quaternion());
    }

    public override void WorkerEndJob()
    {
        // The next stage's point and rotation are set ahead of the increment; on the last stage
        // the old target stays.
        if (repair + 1 < pointsInMove.Length)
        {
            inMove = pointsInMove[repair + 1];
            rotateOnPointY = pointRotateIn[repair + 1];
        }

        repairPlask[repair].enabled = false;
        repair++;

        if (repair < repairPlask.Length)
        {
            Status = JobStatus.Waiting;
        }

        Sound.Play(clipEndStadia);

        base.WorkerEndJob();

        // This is re-applied after base.WorkerEndJob, so remaining stages leave the job waiting
        // whatever the base call set.
        if (repair < repairPlask.Length)
        {
            Status = JobStatus.Waiting;
        }
        else
        {
            plaskRepaer.enabled = false;
        }
    }

    /// <summary>
    /// Stages still to do; 3 meshes after one finished stage gives 2.
    /// </summary>
    public override int GetStadiaOrder
    {
        get
        {
            return repairPlask.Length - repair;
        }
    }
}
