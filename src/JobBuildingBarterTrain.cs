/*
 * Station that must first be repaired (through JobRepair) and then trades with the train. While
 * repaired, the stopper holds an arriving train and a no-water icon blinks until a worker is sent.
 * Starting the work releases the stopper, and finishing it pays balance.barterCount[0] cash.
 * endWorking blocks further clicks until the train stops moving. When the train leaves the
 * stopper, contact clears and the stopper is armed again for the next arrival.
 */
using UnityEngine;

public class JobBuildingBarterTrain : JobRepair {

	public TrainStopper stopper;
	public AudioClip clipWater;
	// ----
	public Mesh meshInfoWorking;
	public Renderer icoNoWater;
	public AudioClip clipCoins;
	public AudioClip clipStartJob;
	public Renderer renderGoodsIn;
	public string lTagRepaer;
	public InfoType panInfoType;
	// -----
	protected bool isContact;
	protected bool working;
	private float timerIcoNoWater;
	protected bool endWorking;

	protected override void Start () {
		base.Start();
		// The stopper holds trains only once the station is repaired.
		stopper.activate = !repair;
	}

	protected override void Update () {
		base.Update();
		if (repair == false) {
			// Unlock
			if (endWorking && Train._this.IsMoving() == false) {
				endWorking = false;
			}
			// Detects the train's arrival as an edge, so the sound plays once per visit.
			if (isContact == false && stopper.IsTrain) {
				isContact = true;
				// play sound
				if (clipWater != null) {
					Sound.Play(clipWater);
				}
			}
			if (isContact && stopper.IsTrain == false) {
				isContact = false;
				stopper.activate = true;
			}
			// info no water
			if (isContact && endWorking == false && working == false) {
				if ((timerIcoNoWater += Time.deltaTime) >= 1f) {
					timerIcoNoWater = 0f;
					icoNoWater.enabled = !icoNoWater.enabled;
				}
			}
			if (icoNoWater.enabled && endWorking) {
				icoNoWater.enabled = false;
			}
		}
	}
	
	public override void WorkerStartJob (Worker worker)
	{
		base.WorkerStartJob (worker);
		if (repair == false) {
			// start
			if (clipStartJob != null) {
				Sound.Play(clipStartJob);
			}
			stopper.activate = false;
			working = true;
			Train._this.PlaySoundGo();
		}
	}
	
	public override void WorkerEndJob ()
	{
		// repair is read before base.WorkerEndJob, because JobRepair's end handling clears it. In
		// the repair branch, the stopper is armed and the goods marker is shown.
		if (repair == false) {
			// send result end job
			Sound.Play(clipCoins);
			FXGoodsAdd.Add(Goods.Cash, balance.barterCount[0], transform.position + new Vector3(0,0.5f,0));
			Bank.IncGoods(Goods.Cash, balance.barterCount[0]);
			working = false;
			endWorking = true;
			EventEndJob ();
		} else {
			stopper.activate = true;
			if (renderGoodsIn != null) {
				renderGoodsIn.enabled = true;
			}
			EventEndJob ();
		}
		base.WorkerEndJob ();
	}

	public override void ClickOn() {
		if (repair == false) {
			if (isContact) {
				if (endWorking == false) {
					base.ClickOn();
				}
			}
		} else {
			base.ClickOn();
		}
	}

	public override void PushingOn() {
		// With no train present, only an info panel is shown; the pointer and price appear only
		// while a train is in contact and no trade has finished.
		if (repair == false && isContact == false) {
			CloudPanel._this.ShowInfo (panInfoType, this);
		}
		if (repair == false) {
			if (isContact) {
				if (endWorking == false) {
					bool red = false;
					if (BuildingWorkCenter._this.TestWorkerTo(this) != WorkerMessages.None || endWorking == true) {
						red = true;
					}
					if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick) {
						ShowPointer(true, red);
						CloudPanel._this.ShowPrice(this);
					}
				}
			}
		} else {
			base.PushingOn();
		}
	}

	public override string GetDescriptionsTag() {
		if (repair) {
			return lTagRepaer;
		} else {
			return base.GetDescriptionsTag ();
		}
	}
}
