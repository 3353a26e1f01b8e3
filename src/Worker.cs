/*
 * A worker that walks from the work center to a job, works there and walks home, possibly carrying
 * cargo that is paid on arrival. MoveToJob starts the trip, MoveFinished branches on the moveToJob
 * and moveToHome flags, and JobComlited sends the worker home. A past trip (walkPast) keeps the
 * current job, turns around at the job point and pays cargo there. Each frame the worker slows
 * inside active WorkerStoppers and may drop footprints.
 */
using UnityEngine;

public class Worker : MoveUnit
{
    public MeshRenderer shadow;
    WorkerThings[] things;
    SkinnedMeshRenderer[] meshesRenderer;

    bool moveToJob;
    bool moveToHome;
    bool isCargo;
    bool isJob;
    Job job;

    protected override void Awake()
    {
        base.Awake();
        things = GetComponentsInChildren<WorkerThings>();
        meshesRenderer = GetComponentsInChildren<SkinnedMeshRenderer>();
        anim = GetComponent<Animation>();
    }

    protected override void Start()
    {
        base.Start();
        // Show false turns the icon on, so Ico is cleared right after.
        Show = false;
        Ico = false;
        // Stoppers are gathered once here; ones created later are not seen.
        stopers = WorkerStopper.GetList();
        oldSpeed = speed;
    }

    string animKey;

    float animTimeOld;

    public GameObject prefTimerWork;
    GUITimerWork timerWork;
    public GameObject prefIcoRender;
    Renderer icoRender;

    bool walkPast;

    BuildingWorkCenter buildingWorkCenter;

    public GameObject prefTrace;
    float timerTrace;
    bool traceP;

    Animation anim;

    float oldSpeed;
    WorkerStopper[] stopers;

    void Update()
    {
        Traces();

        bool activate = false;
        if (IsMoving)
        {
            for (int i = 0; i < stopers.Length; i++)
            {
                // The worker's position is flattened to y 0; each active stopper in range sets
                // speed to 40% of normal, e.g. 1.9 becomes 0.76.
                if (Vector3.Distance(stopers[i].GetPosition, new Vector3(_transform.position.x, 0, _transform.position.z))
                    <= stopers[i].radios && stopers[i].activate)
                {
                    activate = true;
                    speed = oldSpeed / 2.5f;
                }
            }
            // Speed is restored only while moving, so a worker that stops inside a zone keeps the
            // slow speed until it moves again.
            if (!activate && speed != oldSpeed)
                speed = oldSpeed;
        }
    }

    void Traces()
    {
        // Footprints appear every 0.1 s only while an animation plays and the worker moves, on
        // levels with isWorkerTrace.
        if (BalanceLevel._this.isWorkerTrace && anim.isPlaying && IsMoving)
        {
            timerTrace += Time.deltaTime;
            if (timerTrace >= 0.1f)
            {
                timerTrace = 0;
                Transform newTrace = Instantiate(prefTrace).transform;
                newTrace.position = _transform.position;
                // Takes the worker's heading (yaw) and keeps the footprint's own tilt.
                newTrace.eulerAngles = new Vector3(newTrace.eulerAngles.x, _transform.eulerAngles.y, newTrace.eulerAngles.z);
                // Offsets alternate forward and back along the heading on each footprint.
                newTrace.Translate(0, 0, traceP ? 0.07f : -0.07f);

                traceP = !traceP;
            }
        }
    }

    void GoHome()
    {
        PlayAnimation(job.balance.animRunToHome);
        MoveTo(BuildingWorkCenter._this.GetMovePoint);
        moveToHome = true;
    }

    protected override void MoveFinished()
    {
        base.MoveFinished();

        // After a past trip StopInPointJop calls GoHome, which sets moveToHome, but walkPast is
        // still true, so StopInPointHouse is skipped in this same call.
        if (moveToJob)
        {
            StopInPointJop();
            moveToJob = false;
        }

        if (moveToHome && !walkPast)
            StopInPointHouse();

        // Cleared so the walk home after a past trip ends in StopInPointHouse.
        walkPast = false;
    }

    void StopInPointJop()
    {
        if (walkPast)
        {
            GoHome();
            if (isCargo)
            {
                // Cargo is paid at the job point and cleared, so arriving home pays nothing more.
                job.balance.BarterInc();
                isCargo = false;
                isJob = false;

                // The floating goods effect shows only for single-good barters.
                if (job.balance.barterGoods.Length == 1)
                    FXGoodsAdd.Add(job.balance.barterGoods[0], job.balance.barterCount[0], _transform.position - new Vector3(0.3f, -0.3f, 0));
            }

            if (job.typeJob == Jobs.Goods)
                JobGoodsBase.AddGoods();
        }
        else
        {
            PlayAnimation(job.balance.animWorking);
            job.WorkerStartJob(this);
            // The rotation rules apply in order, so the last enabled one wins: balance angle, then
            // the job's own angle, then facing the job center.
            if (job.balance.rotateInPoint)
            {
                _transform.eulerAngles = new Vector3(_transform.eulerAngles.x, job.balance.rotateInPointY, _transform.eulerAngles.z);
            }
            if (job.rotateOnPointIs)
            {
                _transform.eulerAngles = new Vector3(_transform.eulerAngles.x, job.rotateOnPointY, _transform.eulerAngles.z);
            }
            if (job.rotateOnCenter)
            {
                float angleAgents = Mathf.Atan2(job.GetPos.x - _transform.position.x, job.GetPos.z - _transform.position.z) * Mathf.Rad2Deg;
                _transform.eulerAngles = new Vector3(_transform.eulerAngles.x, angleAgents, _transform.eulerAngles.z);
            }
            if (job.balance.setInPoint)
            {
                _transform.position = new Vector3(job.inMove.position.x, 0, job.inMove.position.z);
            }
        }
    }

    void StopInPointHouse()
    {
        PlayAnimation(WorkerAnimation.None);

        Show = false;
        Ico = false;
        if (isCargo)
        {
            job.balance.BarterInc();
            if (job.balance.barterGoods.Length == 1)
                FXGoodsAdd.Add(job.balance.barterGoods[0], job.balance.barterCount[0], _transform.position - new Vector3(0.3f, -0.3f, 0));
        }
        // Clear drops the job, so the cargo payment has to come first.
        Clear();
        // Needs SetBuildingWorkCenter to have been called, since buildingWorkCenter is set only
        // there.
        buildingWorkCenter.UpdateCounWorkers();
    }

    public bool MoveToJob(Job j)
    {
        return MoveToJob(j, j.balance.animRunToJo, false);
    }

    public bool MoveToJob(Job j, WorkerAnimation anim, bool past)
    {
        // A normal trip resets all state and takes the new job; a past trip keeps the current job
        // and only sets walkPast.
        if (!past)
        {
            Clear();
        }
        walkPast = past;

        bool move = MoveTo(j.GetPointForMove());
        if (move)
        {
            if (!past)
            {
                job = j;
            }
            PlayAnimation(anim);
            moveToJob = true;
            isJob = true;

            Show = true;
        }
        return move;
    }

    public void JobComlited()
    {
        // Non-cargo jobs end here; cargo jobs keep isJob until Clear on arrival home.
        isCargo = job.balance.cargo;
        if (!isCargo)
            isJob = false;
        GoHome();
    }

    void Clear()
    {
        walkPast = false;
        isJob = false;
        moveToHome = false;
        moveToJob = false;
        isCargo = false;
        job = null;
    }

    public bool IsJob { get { return isJob; } }

    public bool Show
    {
        set
        {
            Ico = !value;
            shadow.enabled = value;
            foreach (SkinnedMeshRenderer sk in meshesRenderer)
                sk.enabled = value;
        }
    }

    void PlayAnimation(WorkerAnimation anim)
    {
        // Worker and carried items always play at 2.5x speed from time 0.
        float animSpeed = 2.5f;
        animTimeOld = 0;
        // Each WorkerThings shows only for its own animation, so None hides all of them.
        foreach (WorkerThings thing in things)
        {
            thing.Activate(anim, animSpeed);
        }

        if (anim != WorkerAnimation.None)
        {
            animKey = anim.ToString();
            GetComponent<Animation>()[animKey].time = 0;
            GetComponent<Animation>()[animKey].speed = animSpeed;
            GetComponent<Animation>().Play(animKey);
        }
        else
            GetComponent<Animation>().Stop();
    }

    public float GetAnimTime()
    {
        if (GetComponent<Animation>().isPlaying)
        {
            // Time counts within the current loop: e.g. a 2 s clip at time 5 with animTimeOld 2
            // gives 3, which reaches the length, so animTimeOld becomes 4 and 0 is returned.
            float time = GetComponent<Animation>()[animKey].time - animTimeOld;
            if (time >= GetComponent<Animation>()[animKey].length)
            {
                animTimeOld += GetComponent<Animation>()[animKey].length;
                time = 0;
            }
            return time;
        }
        return 0;
    }

    public GUITimerWork TimerWork
    {
        get
        {
            // Created from the prefab on first access and hidden until used.
            if (timerWork == null)
            {
                GameObject go = Instantiate(prefTimerWork);
                timerWork = go.GetComponent<GUITimerWork>();
                timerWork.Show = false;
            }
            return timerWork;
        }
    }
    Transform workerIcoTransform;

    public bool Ico
    {
        set
        {
            // The icon is created on first set; each set also moves it under the worker at ground
            // height.
            if (icoRender == null)
            {
                workerIcoTransform = Instantiate(prefIcoRender).transform;
                icoRender = workerIcoTransform.GetComponentInChildren<Renderer>();
            }
            Vector3 wPos = transform.position;
            workerIcoTransform.position = new Vector3(wPos.x, 0, wPos.z);
            icoRender.enabled = value;
        }
    }

    public bool IsPathToJob(Job j)
    {
        return IsPathToV3(j.GetPointForMove());
    }
    public void SetBuildingWorkCenter(BuildingWorkCenter center)
    {
        buildingWorkCenter = center;
    }
}
