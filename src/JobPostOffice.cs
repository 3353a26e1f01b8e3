/*
 * The post office, held in the static _this from Awake until OnDestroy. JobMail asks IsWorking and
 * GetJob whether to send mail here. Under repair, input goes to the base class; once repaired,
 * clicks are ignored and pressing shows the post office info.
 */
using UnityEngine;

public class JobPostOffice : JobRepair
{
    public AudioClip clipMail;

    static JobPostOffice _this;

    public string tagLoc2;

    protected override void Awake()
    {
        _this = this;

        base.Awake();
    }

    void OnDestroy()
    {
        _this = null;
    }

    public override void WorkerStartJob(Worker worker)
    {
        base.WorkerStartJob(worker);
    }

    protected override void EndRepair()
    {
        base.EndRepair();

        // Finishing the repair also ends the job.
        EventEndJob();
    }

    public override void ClickOn()
    {
        if (repair)
            base.ClickOn();
    }

    public static bool IsWorking()
    {
        // Working means present, repaired and not blocked; GetJob skips the blocked check.
        if (_this != null && !_this.repair && !_this.IsBlockJobs())
            return true;

        return false;
    }

    public static Job GetJob()
    {
        if (_this != null && !_this.repair)
            return _this;
        
        return null;
    }

    public override void PushingOn()
    {
        if (!repair)
            CloudPanel._this.ShowInfo(InfoType.PastOffice, this);
        else
            base.PushingOn();
    }

    public override string GetDescriptions()
    {
        string retText = string.Empty;
       
        // The broken state uses tagDescriptionsJob and the repaired one tagLoc2.
        if (repair)
            retText = Localization.GetText(tagDescriptionsJob);
        else
            retText = Localization.GetText(tagLoc2);
        
        return retText;
    }
}
