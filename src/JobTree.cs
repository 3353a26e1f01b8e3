/*
 * Work job whose object visibly reacts while it is worked. Each hit plays dust and sound and pops
 * the mesh to 1.07 scale, which Update eases back to 1. In the last half second of the job the
 * mesh rotates over while its shadow slides and shrinks. Finishing hides the mesh and shadow,
 * shows a random stump and disables the collider.
 */
using UnityEngine;

public class JobTree : Job
{
    public MeshRenderer[] stumps;
    public Transform plaskTree;
    public MeshRenderer plaskTreeRender;
    public Transform shadow;
    public MeshRenderer shadowRender;

    public AudioClip[] soundHit;
    public AudioClip soundFalling;

    public GameObject fxDust;

    int stumpId;
    float fxFallingValue;
    bool fxFalling;
    float fxSlace;

    protected override void Update()
    {
        base.Update();

        if (!fxFalling)
        {
            // Falling starts once the base timer is within 0.5 seconds of balance.timeForJob. The
            // sound plays once because the flag latches.
            if (timer > balance.timeForJob - .5f)
            {
                Sound.Play(soundFalling);
                fxFalling = true;
            }
        }

        if (fxFalling)
        {
            // The angle grows 40 degrees per second, which is about 20 degrees over the last half
            // second if the job ends on time. The shadow scale, 1 - angle/100, then ends near 0.8.
            fxFallingValue += 40 * Time.deltaTime;
            plaskTree.eulerAngles = new Vector3(0, fxFallingValue, -fxFallingValue);

            shadow.position += new Vector3(.4f * Time.deltaTime, 0, .4f * Time.deltaTime);

            float sVal = 1 - (fxFallingValue / 100);
            shadow.localScale = new Vector3(sVal, sVal, sVal);
        }

        // While falling, the shadow scale is driven by the falling code, so only the mesh takes
        // the hit pulse.
        if (fxSlace > 1)
        {
            fxSlace = Mathf.Lerp(fxSlace, 1, 7 * Time.deltaTime);
            if (!fxFalling)
            {
                shadow.localScale = new Vector3(fxSlace, fxSlace, fxSlace);
            }
            plaskTree.localScale = new Vector3(fxSlace, fxSlace, fxSlace);
        }
    }

    protected override void FxLoopHit()
    {
        base.FxLoopHit();

        if (!fxFalling)
        {
            Instantiate(fxDust, transform.position, new Quaternion());
            Sound.Play(soundHit);

            // Hits stop pulsing and spawning dust once falling has begun.
            fxSlace = 1.07f;
            plaskTree.localScale = new Vector3(fxSlace, fxSlace, fxSlace);
        }
    }

    public override void WorkerEndJob()
    {
        base.WorkerEndJob();

        stumpId = Random.Range(0, stumps.Length);
        stumps[stumpId].enabled = true;

        plaskTreeRender.enabled = false;
        shadowRender.enabled = false;

        GetComponent<Collider>().enabled = false;
        fxFalling = false;
    }
}
