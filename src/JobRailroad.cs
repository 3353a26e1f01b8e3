/*
 * Repairs a broken track: every hit plays a sound and spawns repair effects, and finishing toggles
 * the broken plate and releases an optional train stopper.
 */
using UnityEngine;

public class JobRailroad : Job
{
    public MeshRenderer badPlask;//Сломанная жд ветка
    public AudioClip[] soundHit;
    public TrainStopper stopper;

    public GameObject fxRepaer;

    protected override void FxLoopHit()
    {
        base.FxLoopHit();

        Sound.Play(soundHit);

        Instantiate(fxRepaer, transform.position, new Quaternion());
    }

    public override void WorkerEndJob()
    {
        // Toggled rather than set, so a shown plate is hidden.
        badPlask.enabled = !badPlask.enabled;

        if (stopper != null)
            stopper.activate = false;

        base.WorkerEndJob();
    }
}
