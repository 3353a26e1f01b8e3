/*
 * Repairs a broken stretch that slows workers: every hit plays a sound and spawns repair effects,
 * and finishing toggles the broken plate and releases an optional worker stopper.
 */
using UnityEngine;

public class JobSlowMoveWorkres : Job
{
    public MeshRenderer badPlask;//Сломанный участ с разруженой плиткой
    public AudioClip[] soundHit;
    public WorkerStopper stopper;//менеджер скорости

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
