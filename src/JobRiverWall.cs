/*
 * A wall repaired in stages, one per repairPlask entry. All plates start hidden; each finished
 * stage hides the previous plate, shows the next and sets the job back to Waiting until the last
 * stage is done.
 */
using UnityEngine;

public class JobRiverWall : Job
{
    public MeshRenderer[] repairPlask;
    public AudioClip[] soundHit;
    public GameObject fxRepaer;

    /// <summary>
    /// Count of finished stages, from 0 to repairPlask.Length.
    /// </summary>
    int repair;

    public AudioClip clipEndStadia;

    protected override void Start()
    {
        base.Start();

        for (int i = 0; i < repairPlask.Length; i++)
            repairPlask[i].enabled = false;
    }

    protected override void FxLoopHit()
    {
        base.FxLoopHit();

        Sound.Play(soundHit);

        Instantiate(fxRepaer, transform.position, new Quaternion());
    }

    public override void WorkerEndJob()
    {
        if (repair > 0)
            repairPlask[repair - 1].enabled = false;

        // With 3 plates, the first end shows plate 0 and the second hides it and shows plate 1.
        repairPlask[repair++].enabled = true;

        if (repair < repairPlask.Length)
            Status = JobStatus.Waiting;

        Sound.Play(clipEndStadia);

        base.WorkerEndJob();

        // Set again after the base call so a stage that is not the last leaves the job Waiting.
        if (repair < repairPlask.Length)
            Status = JobStatus.Waiting;
    }

    public override int GetStadiaOrder
    {
        get
        {
            // Stages left, e.g. 3 plates after one finished stage gives 2.
            return repairPlask.Length - repair;
        }
    }
}
