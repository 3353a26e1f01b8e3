/*
 * Multi-stage repair job where each finished stage hides that stage's damage mesh and shows its
 * repaired mesh, hiding the previous repaired one. It also updates the worker's target point and
 * rotation, and puts the job back to Waiting until all stages are done. Hit effects spawn at the
 * current stage's point.
 */
using UnityEngine;

public class JobWall : Job
{
    public MeshRenderer[] repairPlask;
    public MeshRenderer[] repairPlask2;

    public AudioClip[] soundHit;
    public GameObject fxRepaer;
    public AudioClip clipEndStadia;
    public Transform[] pointsInMove;
    public float[] pointRotateIn;
    public Transform[] pointsFxIn;
    public MeshRenderer plaskRepaer;

    /// <summary>
    /// Index of the current stage, from 0 up to repairPlask.Length.
    /// </summary>
    int repair;

    protected override void Start()
    {
        base.Start();
    }

    protected override void FxLoopHit()
    {
        base.FxLoopHit();

        Sound.Play(soundHit);

        Instantiate(fxRepaer, pointsFxIn[repair].position, new Quaternion());
    }

    public override void WorkerEndJob()
    {
        // The move point uses the index of the stage just finished, before the increment below;
        // finishing stage 0 selects pointsInMove[0].
        if (repair < pointsInMove.Length)
        {
            inMove = pointsInMove[repair];
            rotateOnPointY = pointRotateIn[repair];
        }

        repairPlask[repair].enabled = false;

        if (repair > 0)
        {
            repairPlask2[repair - 1].enabled = false;
        }

        // Only one repaired mesh is visible at a time. The previous stage's mesh is hidden above,
        // this stage's mesh is shown, and the index advances.
        repairPlask2[repair++].enabled = true;

        if (repair < repairPlask.Length)
        {
            Status = JobStatus.Waiting;
        }

        Sound.Play(clipEndStadia);

        base.WorkerEndJob();

        // Waiting is set again after base.WorkerEndJob, overriding the base call's status while
        // stages remain.
        if (repair < repairPlask.Length)
        {
            Status = JobStatus.Waiting;
        }
        else
        {
            // After the last stage, every stage mesh and the overall damage mesh are hidden.
            plaskRepaer.enabled = false;

            for (int i = 0; i < repairPlask.Length; i++)
            {
                repairPlask[i].enabled = repairPlask2[i].enabled = false;
            }
        }
    }

    public override int GetStadiaOrder
    {
        get
        {
            return repairPlask.Length - repair;
        }
    }
}
