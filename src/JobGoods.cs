/*
 * A goods pickup spot: when a worker finishes it, the worker is sent on to the goods base with
 * animToGoodsBase and the goods are hidden. Show is virtual so subclasses can bring the goods back
 * later.
 */
using UnityEngine;

public class JobGoods : Job 
{
    public Renderer[] renderElements;

    public WorkerAnimation animToGoodsBase;

    protected override void Start()
    {
        base.Start();

        // addControl is set once jobs stop being blocked, here or on a later Update.
        if (!IsBlockJobs())
            addControl = true;

    }

    public override void WorkerEndJob()
    {
        base.WorkerEndJob();

        // Called after the base call, which leaves worker available for the onward move.
        worker.MoveToJob(JobGoodsBase.GetJob(), animToGoodsBase, true);

        Show = false;
    }

    bool addControl;

    protected override void Update()
    {
        base.Update();

        if (!addControl && !IsBlockJobs())
            addControl = true;
    }

    public override void PushingOn()
    {
        base.PushingOn();
    }

    public virtual bool Show //Показать
    {
        set
        {
            foreach (Renderer ren in renderElements)
                ren.enabled = value;
        }
    }
}
