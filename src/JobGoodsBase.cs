/*
 * The goods depot, held in the static _this from Awake until OnDestroy so pickup jobs can reach
 * it. AddGoods counts goods; when a train reaches the stopper, GoodsSent pays cash per counted
 * item and resets the count. Under repair the stopper is off and only repair input is handled.
 */
using UnityEngine;

public class JobGoodsBase : JobRepair
{
    public TrainStopper stopper;

    protected bool isContact;

    int goodsCount;

    int goodsSend;

    public int cash;

    public string lTagRepaer;

    public InfoType panInfoType;

    public AudioClip soundTrain;
    public AudioClip soundTrain2;

    public static JobGoodsBase _this;

    protected override void Awake()
    {
        _this = this;

        base.Awake();
    }

    protected override void Start()
    {
        // The stopper holds trains only once the depot is repaired.
        stopper.activate = !repair;

        base.Start();
    }

    protected override void Update()
    {
        base.Update();

        if (!repair)
        {
            // isContact makes each train arrival pay once; it clears when the train leaves.
            if (!isContact && stopper.IsTrain)
            {
                isContact = true;
           
                GoodsSent();
            }

            if (isContact && !stopper.IsTrain)
            {
                isContact = false;
            }
        }
    }

    void GoodsSent()
    {
        if (goodsCount != 0)
        {
            Sound.Play(soundTrain);
            Sound.Play(soundTrain2);
        }

        goodsSend += goodsCount;

        // With cash 5 and 3 goods, 15 is paid, goodsSend grows by 3 and the count returns to 0;
        // with no goods nothing is paid and no train sound plays.
        int needCash = cash * goodsCount;

        if (needCash > 0)
        {
            Bank.IncGoods(Goods.Cash, needCash);

            Sound.Play(SoundBase.Cash);

            FXGoodsAdd.Add(Goods.Cash, needCash, transform.position - new Vector3(0.3f, -0.3f));
        }

        goodsCount = 0;
    }

    public static Job GetJob()
    {
        // Null when there is no depot or it is under repair.
        if (_this != null && !_this.repair)
            return _this;
        
        return null;
    }

    public static int GetGoodsSend
    {
        get {
            // Both static getters return 0 when no depot exists.
            if (_this == null)
                return 0;
            
            return _this.goodsSend;
        }
    }

    public static int GetgoodsCount
    {
        get
        {
            if (_this == null)
                return 0;

            return _this.goodsCount;       
        }
    }

    public static void AddGoods()
    { 
        CloudPanel.UpdateEvent();
        
        _this.goodsCount++;
    }

    void OnDestroy()
    {
        _this = null;
    }

    public override void WorkerStartJob(Worker worker)
    {
        stopper.activate = false;

        base.WorkerStartJob(worker);
    }

    protected override void EndRepair()
    {
        base.EndRepair();
        
        EventEndJob();
    }

    public override void WorkerEndJob()
    {
        // Checked before the base call, so the stopper is switched back on if the flag is still
        // set at this point.
        if (repair)
            stopper.activate = true;

        base.WorkerEndJob();
    }

    public static bool IsWorking()
    {
        if (_this != null && !_this.repair && !_this.IsBlockJobs())
            return true;

        return false;
    }

    public override void ClickOn()
    {
        if (repair)
            base.ClickOn();
    }

    public override void PushingOn()
    {
        // The info panel is skipped while a train is in contact.
        if (!repair && !isContact)
            CloudPanel._this.ShowInfo(panInfoType, this);

        if (repair)
            base.PushingOn();
    }

    public override string GetDescriptionsTag()
    {
        if (repair)
            return lTagRepaer;
        
        return tagDescriptionsJob;
    }

    public override string GetDescriptions()
    {
        string retText = string.Empty;
        
        if (repair)
            retText = Localization.GetText(lTagRepaer);
        else
            retText = Localization.GetText(tagDescriptionsJob) + "\n" + Localization.GetText("I-49-2") + " " + GetgoodsCount;

        return retText;
    }
}
