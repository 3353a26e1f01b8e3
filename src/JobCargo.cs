/*
 * A cargo box that drops in and then idles until a worker collects it. Setting Show to true
 * shrinks box and shadow to zero, plays "Down" and marks the job Waiting. StadiaShowing grows them
 * back while that clip plays, then hands over to StadiaLoop, which replays "Loop" after random
 * pauses and pulses the shadow while it runs. Start and WorkerEndJob set Show to false, which
 * stops both stages and disables the collider and renderers.
 */
using UnityEngine;

public class JobCargo : Job
{
    public Transform shadow;
    public Transform box;
    public Renderer[] renderMail;
    public Animation animBox;
    public AudioClip clipShow;
    public BalanceJob[] balanceList;

    /// <summary>
    /// Shadow pulse direction: false shrinks shadowSize, true grows it back.
    /// </summary>
    bool shadowTo;

    float timerToPlay;

    /// <summary>
    /// Pulses between just under 0.5 and 0.6: it shrinks by deltaTime until below 0.5, then grows
    /// until it reaches at least 0.6.
    /// </summary>
    float shadowSize = 0.6f;

    bool stadiaLoop;

    bool stadiaShowing;

    Collider collis;

    bool replaceBalance;

    protected override void Start()
    {
        base.Start();

        collis = GetComponent<Collider>();

        Status = JobStatus.JobEnd;

        Show = false;
    }

    public override void WorkerEndJob()
    {
        base.WorkerEndJob();

        Show = false;
    }

    /// <summary>
    /// The index must lie within balanceList.
    /// </summary>
    public void ReplaceBalance(int idBalanceList)
    {
        balance = balanceList[idBalanceList];
    }

    protected override void Update()
    {
        base.Update();

        StadiaShowing();
        StadiaLoop();
    }

    void StadiaShowing()
    {
        if (stadiaShowing)
        {
            // Lerp with factor 2 × deltaTime closes a share of the remaining gap each frame; at
            // deltaTime 0.02 that is 4%, so the sizes never land exactly and are snapped below
            // once "Down" ends.
            shadow.localScale = Vector3.Lerp(shadow.localScale, new Vector3(0.6f, 0.6f, 0.6f), 2f * Time.deltaTime);

            box.localScale = Vector3.Lerp(box.localScale, new Vector3(1, 1, 1), 2f * Time.deltaTime);

            if (!animBox.isPlaying)
            { 
                stadiaShowing = false;

                shadow.localScale = new Vector3(0.6f, 0.6f, 0.6f);

                box.localScale = new Vector3(1, 1, 1);

                stadiaLoop = true;
            }
        }
    }

    void StadiaLoop()
    {
        if (stadiaLoop)
        {
            if (animBox.isPlaying)
            {
                if (!shadowTo)
                {
                    shadowSize -= Time.deltaTime;

                    if (shadowSize < 0.5f)
                        shadowTo = !shadowTo;
                }
                else
                {
                    shadowSize += Time.deltaTime;

                    if (shadowSize >= 0.6f)
                        shadowTo = !shadowTo;
                }

                shadow.localScale = new Vector3(shadowSize, shadowSize, shadowSize);
            }
            else if ((timerToPlay -= Time.deltaTime) <= 0)
            {
                animBox.Play("Loop");

                timerToPlay = Random.Range(2f, 4f);
            }
        }
    }

    public override void PushingOn()
    {
        base.PushingOn();
    }

    public bool Show
    {
        get
        {
            if (stadiaLoop || stadiaShowing)
                return true;

            return false;
        }
        set
        {
            if (!value)
                stadiaLoop = stadiaShowing = value;
            else
            {
                stadiaShowing = true;

                shadow.localScale = new Vector3(0, 0, 0);

                box.localScale = new Vector3(0, 0, 0);

                // Waiting lets a worker take the box once it appears.
                Status = JobStatus.Waiting;

                animBox.Play("Down");

                ControllerFx.Add(FxType.Dust, transform.position);

                Sound.Play(clipShow);
            }

            collis.enabled = value;

            foreach (Renderer ren in renderMail)
                ren.enabled = value;
        }
    }
}
