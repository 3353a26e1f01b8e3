/*
 * Repairable station job that, once repaired, pays cash each time its stopper reports a first
 * contact.
 */
using UnityEngine;

public class JobStation : JobCollectionRepair
{
    public AudioClip clipCoins;

    public Mesh infoIconsPastRepair;
    public Mesh infoDescriptionsPastRepair;
    public BalanceJob balanceStation;

    bool contact;

    /// <summary>
    /// After repair the stopper is switched on, and the job's balance is replaced by the station's
    /// own, whose first barter count is the payout.
    /// </summary>
    protected override void NowEndRepaer()
    {
        stoper.activate = true;
        balance = balanceStation;
    }

    protected override void Update()
    {
        base.Update();

        // contact latches, so each contact period pays once. Cash is added when GetFirstContact
        // turns true, and the latch clears only after it reads false again.
        if (stoper.GetFirstContact)
        {
            if (!contact)
            {
                contact = true;
                Sound.Play(clipCoins);

                FXGoodsAdd.Add(Goods.Cash, balanceStation.barterCount[0], transform.position + new Vector3(0, 0.5f, 0));
                Bank.IncGoods(Goods.Cash, balanceStation.barterCount[0]);
            }
        }
        else
        {
            if (contact)
            {
                contact = false;
            }
        }
    }

    public override int GetStadiaOrder
    {
        get
        {
            return base.GetStadiaOrder;
        }
    }

    /// <summary>
    /// Pushing is ignored once the repair has ended.
    /// </summary>
    public override void PushingOn()
    {
        if (EndRepaer)
        {
            return;
        }

        base.PushingOn();
    }
}
