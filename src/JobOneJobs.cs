/*
 * A job that can be done once: every hit spawns dust and plays a hit sound, and when finished it
 * hides its plates and disables its collider so it cannot be chosen again.
 */
using UnityEngine;

public class JobOneJobs : Job
{
    public MeshRenderer[] plaskRender;//Какая плашка будет спрятана после захвата

    public GameObject fxDust;

    public AudioClip[] soundHit;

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

        foreach (MeshRenderer mesh in plaskRender)
            mesh.enabled = false;

        GetComponent<Collider>().enabled = false;
    }
}
