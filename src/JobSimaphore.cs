/*
 * A railway signal that stops trains for rent. When BalanceLevel marks it broken, it first runs as
 * a repair with balanceRepair and the repair mesh, keeping the working balance for later. Once
 * repaired, Update turns the stopper on when the rent controller asks for a stop, and the first
 * train to reach it turns the signal red and starts the attention icon. A worker taking the job
 * opens the signal and lets the train move; finishing it pays the rent. The static _this lets
 * other code query the live signal.
 */
using UnityEngine;

public class JobSimaphore : Job 
{
    public MeshFilter plask;
    public MeshFilter colorRad;//Загорится при остановке поезда или если запретили
    public MeshFilter colorGreen;
    public TrainStopper stopper;
    public Mesh meshRepair;
    public Mesh meshNormal;
    public BalanceJob balanceRepair;
    public AudioClip clipHitUpdate;
    public AudioClip clipEndUpdate;
    public IcoPingPong icoAttention;

    //Description
    public string lTagBroken;
    public string lTagNotTrain;
    public string lTagTrainWaiting;

    Train train;

    ControllerRent rent;

    bool showRad;

    BalanceJob balanceWork;

    /// <summary>
    /// Broken state, read from BalanceLevel in Start and cleared when the repair finishes.
    /// </summary>
    bool repair;

    /// <summary>
    /// Latch so a stopped train turns the signal red once; WorkerStartJob clears it.
    /// </summary>
    bool trainStoping;

    protected override void Start()
    {
        base.Start();

        train = Train.Get();

        rent = ControllerRent.Get();

        repair = BalanceLevel._this.SimaphoreRepair;

        if (repair)
        {
            plask.mesh = meshRepair;

            balanceWork = balance;
            balance = balanceRepair;
        }
    }

    protected override void Update()
    {
        base.Update();

        if (!repair)
        {
            if (!showRad && rent.Stop())
            {
                stopper.activate = true;
            }

            // Lights and mesh reset once the rent controller no longer asks for a stop.
            if (showRad && !rent.Stop())
            {
                showRad = false;

                ColorNone();

                plask.mesh = meshNormal;
            }

            if (!trainStoping && stopper.activate && stopper.GetFirstContact)
            {
                trainStoping = true;

                showRad = true;

                icoAttention.Play = true;

                ColorRad();

                CloudPanel.UpdateEvent();
            }
        }
    }

    void ColorNone()
    {
        colorRad.GetComponent<Renderer>().enabled = colorGreen.GetComponent<Renderer>().enabled = false;
    }

    void ColorRad()
    {
        colorRad.GetComponent<Renderer>().enabled = true;
        colorGreen.GetComponent<Renderer>().enabled = false;
    }

    void ColorGreen()
    {
        colorRad.GetComponent<Renderer>().enabled = false;
        colorGreen.GetComponent<Renderer>().enabled = true;
    }

    public override void WorkerStartJob(Worker worker)
    {
        base.WorkerStartJob(worker);

        // While working, starting the job releases the train at once; the red light stays off
        // until the next stop.
        if (!repair)
        {
            train.SimaphoreOpen();

            rent.StartMoveTrainOnLevel();

            stopper.activate = false;

            trainStoping = false;

            ColorGreen();

            icoAttention.Play = false;
        }
    }
     
    protected override void FxLoopHit()
    {
        base.FxLoopHit();

        Sound.Play(clipHitUpdate);

        ControllerFx.Add(FxType.Dust, transform.position);
    }

    public override void WorkerEndJob()
    {
        if (!repair)
        { 
            rent.PayRent();

            FXGoodsAdd.Add(Goods.Cash, BalanceLevel._this.GetRentOnLevel(), transform.position + new Vector3(0, 0.5F));

            plask.mesh = meshNormal;

            ColorNone();

            train.NewTrain = false;                        
        }
        else
        {
            repair = false;

            // Brings back the balance stored in Start.
            balance = balanceWork;

            rent.EndRepaerSimaphore();

            plask.mesh = meshNormal;

            ColorNone();

            ControllerFx.Add(FxType.Dust, transform.position);

            Sound.Play(clipEndUpdate);
        }

        // Both branches end the job before the base completion.
        EventEndJob();

        base.WorkerEndJob();
    }

    public override void ClickOn()
    {
        if (!repair)
        {
            // Clicks count only while a stop is requested, a new train is waiting and it has
            // reached the stopper.
            if (rent.Stop() && train.NewTrain && stopper.GetFirstContact)
                base.ClickOn();
        }
        else
            base.ClickOn();
    }

    public static bool IsTrain
    {
        get
        {
            if (_this.rent.Stop() && _this.train.NewTrain && _this.stopper.GetFirstContact)
                return true;

            return false;
        }
    }

    static JobSimaphore _this;

    protected override void Awake()
    {
        base.Awake();

        _this = this;
    }
    
    void OnDestroy()
    {
        _this = null;
    }

    public override void PushingOn()
    {
        if (!repair)
        {
            bool fauling = false;

            // The pointer is shown in its failed form when the work center reports a message,
            // there is no new train or it has not reached the stopper.
            if (BuildingWorkCenter._this.TestWorkerTo(this) != WorkerMessages.None || !train.NewTrain || !stopper.GetFirstContact)
                fauling = true;

            if (rent.Stop() && train.IsMoving() && train.NewTrain && stopper.GetFirstContact)
            {
                if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick)
                    CloudPanel._this.ShowInfo(InfoType.SimaphoreTrainStoping, this);
            }

            if (!train.IsMoving() || !stopper.GetFirstContact)
            {
                fauling = true;

                if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick)
                    CloudPanel._this.ShowInfo(InfoType.Simaphore, this);
            }

            if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick)
                ShowPointer(true, fauling);
        }
        else
            base.PushingOn();
    }

    public static JobSimaphore Get()
    {
        return _this;
    }

    public override string GetDescriptionsTag()
    {
        if (repair)
            return lTagBroken;

        // Checked in the same order as PushingOn: broken, train waiting, no train, then the base
        // tag.
        if (rent.Stop() && train.IsMoving() && train.NewTrain && stopper.GetFirstContact)
            if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick)
                return lTagTrainWaiting; 

        if (!train.IsMoving() || !stopper.GetFirstContact)
            if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick)
                return lTagNotTrain;

        return base.GetDescriptionsTag();
    }
    
    public override float GetProgress()
    {
        // Progress comes from the rent controller's rate, not from this job.
        return ControllerRent.GetRate;
    }
}
