/*
 * A mail box that drops in, idles and is collected, with the same two-stage show animation as the
 * cargo box. It registers with ControllerJobMail once jobs are unblocked and returns to its free
 * list when collected. Once the post office works, the job switches for good to
 * balanceMailToPostOffice and, after pickup, the worker carries the mail there.
 */
using UnityEngine;

public class JobMail : Job 
{
    public Transform shadow;
    public Transform box;
    public Renderer[] renderMail;
    public Animation animBox;
    public AudioClip clipShow;
    public BalanceJob balanceMailToPostOffice;

    bool shadowTo;

    float timerToPlay;

    float shadowSize = 0.6f;

    bool stadiaLoop;

    bool stadiaShowing;

    bool replaceBalance;

    /// <summary>
    /// Starts hidden and finished until something shows it.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        Status = JobStatus.JobEnd;

        Show = false;

        if(!IsBlockJobs())
        {
            addControl = true;

            ControllerJobMail.Actiate(this);
        }
    }

    public override void WorkerEndJob()
    {
        base.WorkerEndJob();

        // Applied before the worker moves on, so that trip uses the post office balance.
        ReplaceBalance(); 

        if (JobPostOffice.IsWorking())
            worker.MoveToJob(JobPostOffice.GetJob(), WorkerAnimation.mail, true);

        Show = false;

        ControllerJobMail.ToFreeList(this);
    }

    void ReplaceBalance()
    {
        // replaceBalance makes the swap happen once; it waits until the post office is working.
        if (!replaceBalance && JobPostOffice.IsWorking())
        {
            replaceBalance = true;

            balance = balanceMailToPostOffice;
        }
    }

    bool addControl;

    protected override void Update()
    {
        base.Update();

        // Registration happens once, here or in Start.
        if (!addControl && !IsBlockJobs())
        {
            addControl = true;

            ControllerJobMail.Actiate(this);
        }

        StadiaShowing();
        StadiaLoop();
    }
           
    void StadiaShowing()
    {
        if (stadiaShowing)
        {
            // Lerp with factor 2 × deltaTime never quite arrives, so the sizes are snapped once
            // "Down" ends.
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
                // The shadow shrinks below 0.5, then grows back to at least 0.6, while "Loop"
                // plays.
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
        // Swapped before the base call so the pressed job already shows the post office balance.
        ReplaceBalance();

        base.PushingOn();
    }

    public bool Show
    {
        get {
            if (stadiaLoop || stadiaShowing)
                return true;

            return false;
        }
        set {
            if (!value)
                stadiaLoop = stadiaShowing = value;
            else
            {
                stadiaShowing = true;

                shadow.localScale = new Vector3(0, 0, 0);

                box.localScale = new Vector3(0, 0, 0);

                Status = JobStatus.Waiting;

                animBox.Play("Down");

                ControllerFx.Add(FxType.Dust, transform.position);

                Sound.Play(clipShow);
            }

            foreach (Renderer ren in renderMail)
                ren.enabled = value;
        }
    }
}
