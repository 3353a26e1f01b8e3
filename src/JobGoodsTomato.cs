/*
 * Goods that regrow through the custs frames, first being the bare stage and last the grown one.
 * Hiding them shows the first frame and starts a wait of timerToRestoring, after which Update
 * steps one frame every 0.5 s and calls Show(true) on reaching the last.
 */
using UnityEngine;

public class JobGoodsTomato : JobGoods
{
    public MeshRenderer[] custs;

    bool waitingToRegrow;

    bool goAim;

    int frame;

    float tim;

    float timGoAnim;

    public float timerToRestoring = 1f;

    protected override void Start()
    {
        base.Start();

        // Starts fully grown.
        custs[0].enabled = false;
        custs[custs.Length - 1].enabled = true;
    }

    protected override void Update()
    {
        base.Update();

        if (waitingToRegrow)
        {
            tim += Time.deltaTime;

            if (tim >= timerToRestoring)
            {
                goAim = true;

                tim = 0;

                waitingToRegrow = false;
            }
        }

        if (goAim)
        {
            timGoAnim -= Time.deltaTime;

            if (timGoAnim <= 0)
            {
                // The first step comes at once, as timGoAnim is 0; with 4 frames, steps 0→1→2→3
                // take about 1 s in all.
                timGoAnim = 0.5F;

                custs[frame++].enabled = false;
                custs[frame].enabled = true;

                if (frame == custs.Length - 1)
                {
                    goAim = false;

                    frame = 0;

                    timGoAnim = 0;

                    // The last frame is already enabled, so Show(true) only makes the job
                    // available again.
                    Show = true;
                }
            }
        }
    }

    public override bool Show
    {
        set
        {
            if (!value)
            { 
                custs[0].enabled = true;
                custs[custs.Length - 1].enabled = false;

                waitingToRegrow = true;
            }
            else
            {
                Status = JobStatus.Waiting;

                ControllerFx.Add(FxType.Dust, transform.position);
            }
        }
    }
}
