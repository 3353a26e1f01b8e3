/*
 * Turns pointer input into hover and click events on Job objects found by a raycast. With a mouse,
 * the job under the cursor is highlighted every frame and is clicked on push once click-to-start
 * has happened. With touch, a tap clicks, and a hold of 0.3 s highlights without clicking. Help
 * steps, UI contact and a waited-for job type can each cancel the hit.
 */
using UnityEngine;

public class JobController : MonoBehaviour
{
    private const float PAUSE_STOPING_CURSOR = 0.3f;
    private const float PAUSE_STOPING_TOUCHING = 0.3f;
    private Vector3 cursorStopPosition;
    private Vector3 cursorOldPosition;
    private bool cursorStoping;
    private float cursorTimeStoping;

    private Job oldJob;
    private bool touching;
    private float touchingTime;
    private int maskJob;
    private Camera _camera;
    private Job jobPush;

    public static JobController _this;

    void OnDestroy()
    {
        _this = null;
    }

    void Awake()
    {
        _this = this;
        // Bit mask that makes the raycast hit only colliders on the Job layer.
        maskJob = 1 << LayerMask.NameToLayer("Job");
        _camera = Camera.main;
    }

	void Update () 
    {
        if (!HelpController.IsBlockClickOnJob())
        {
            if (!ControllerInput.TouchMode)
            {
                InputMouse();
            }

            if (ControllerInput.TouchMode)
            {
                InputTouch();
            }
        }
        
        // Runs even while job clicks are blocked, so UIBlockClick is updated every frame
        // regardless of help.
        UIBlockClick.UpdateContact();
	}

    void InputMouse()
    {
        Job actualJob = GetJobInPoint();
        if (actualJob == null)
        {
            CloudPanel._this.HidePanel();
        }
        
        if (oldJob != null)
        {
            // Moving onto another job, or off all jobs, ends the previous job's hover before the
            // new one starts.
            if (actualJob != oldJob) oldJob.PushingOut();
        }

        oldJob = actualJob;

        PushingOJob(actualJob);

        if (ControllerInput.Push && GUILevelTimer.ClickToStart)
        {
            CliclOnJob(GetJobInPoint());
        }
    }

    void InputTouch()
    {
        if (!touching && ControllerInput.Pushing)
        {
            touchingTime += Time.deltaTime;
            if (touchingTime >= PAUSE_STOPING_TOUCHING)
            {
                touching = true;
                jobPush = GetJobInPoint();
                PushingOJob(jobPush);
            }
        }

        // A release before the hold threshold counts as a tap and clicks; after a hold, a release
        // only hides the pointer and the panel.
        if (!touching)
        {
            if (ControllerInput.PushEnd)
            {
                CliclOnJob(GetJobInPoint());
                touchingTime = 0f;
            } 
        }
        else
        {
            if (!ControllerInput.Pushing || ControllerInput.PushEnd)
            {
                if (jobPush != null)
                {
                    jobPush.ShowPointer(false);
                }
                touching = false;
                touchingTime = 0f;
                jobPush = null;
                CloudPanel._this.HidePanel();
            }
        }
    }

    private void PushingOJob(Job job)
    {
        if (job != null) job.PushingOn();
    }

    private void CliclOnJob(Job job)
    {
        // When help is waiting on this exact job, its help step ends before the job's own click
        // runs.
        if (HelpController.ClickOnJob() != null && HelpController.ClickOnJob() == job)
                HelpElement.EventEndHelpElement();
        
        if (job != null) job.ClickOn();
    }

    private Job GetJobInPoint()
    {
        RaycastHit hit;
        Ray ray = _camera.ScreenPointToRay(ControllerInput.Position);
        Job job = null;

        if (Physics.Raycast(ray, out hit, 100.0f, maskJob))
        {
            job = hit.collider.GetComponent<Job>();
        }

        // Each filter below can only clear the hit: help restricting clicks to one job, contact
        // with MGUI or blocking UI, or a job type other than the one help awaits.
        if (HelpController.ClickOnJob() != null && HelpController.ClickOnJob() != job)
        {
            job = null;
        }

        if (ControllerInput.IsMGUIContat)
        {
            job = null;
        }

        if (UIBlockClick.IsUIContact)
        {
            job = null;
        }

        if (job != null && HelpController.WaitingClickOnJobs != Jobs.None && HelpController.WaitingClickOnJobs != job.typeJob)
        {
            job = null;
        }

        return job;
    }

    public void ClearPushing()
    {
        Job job = null;
        CloudPanel._this.HidePanel();
        if (oldJob != null) oldJob.PushingOut();
        oldJob = job;
    }
}
