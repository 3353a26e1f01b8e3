/*
 * Job variant that adds only a dust effect and a hit sound to each work hit, leaving everything
 * else to the base Job.
 */
using UnityEngine;

public class JobStoneMapBlock : Job
{
    public AudioClip[] soundHit;
    public GameObject fxDust;
    protected override void Update()
    {
        base.Update();
    }

    protected override void FxLoopHit()
    {
        base.FxLoopHit();

        Instantiate(fxDust, transform.position, new Quaternion());
        Sound.Play(soundHit);
    }

    public override void WorkerEndJob()
    {
        base.WorkerEndJob();
    }
}
