/*
 * Work job where each hit spawns the dust prefab and plays a hit sound. When the worker finishes,
 * a randomly chosen stump renderer appears, the main mesh hides and the collider is switched off.
 */
using UnityEngine;

public class JobStone : Job
{
    public MeshRenderer[] stumps;
    public Transform plask;
    public MeshRenderer plaskTreeRender;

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

        stumps[Random.Range(0, stumps.Length)].enabled = true;
        plaskTreeRender.enabled = false;
        GetComponent<Collider>().enabled = false;
    }
}
