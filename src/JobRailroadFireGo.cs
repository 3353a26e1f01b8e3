/*
 * A one-off job that, when finished, starts the fire effect, hides the wood, plays a sound and
 * releases an optional train stopper before the base completion.
 */
using UnityEngine;

public class JobRailroadFireGo : Job 
{
    public ParticleSystem fireFx;

    public AudioClip sound;

    public TrainStopper stopper;

    public Renderer renderWood;

    public override void WorkerEndJob()
    {
        fireFx.Play();

        renderWood.enabled = false;

        Sound.Play(sound);

        if (stopper != null)
            stopper.activate = false;

        base.WorkerEndJob();
    }
}
