/*
 * Repair in several stages, one plank per completed job. Each completion toggles the previous and
 * current planks, advances repair, and reopens the job until the last plank. After the last one,
 * NowEndRepaer releases the stopper and shows the next plank object.
 */
using UnityEngine;

public class JobCollectionRepair : Job {

	public MeshRenderer[] repairPlask;
	public MeshRenderer repairPlaskShowNext;
	public AudioClip[] soundHit;
	public GameObject fxRepaer;
	public AudioClip clipEndStadia;
	// ----
	public TrainStopper stoper;
	public int repair;
	private bool endRepaer;
	// -----
	
	protected override void FxLoopHit() {
		base.FxLoopHit();
		Sound.Play(soundHit);
		PlayFxHit(fxRepaer);
	}

	public override void WorkerEndJob ()
	{
		if (repair > 0) {
			// For repair 1, plank 0 and plank 1 are toggled, which swaps the visible plank from
			// the first to the second.
			repairPlask[repair-1].enabled = !repairPlask[repair-1].enabled;
		}
		repairPlask[repair].enabled = !repairPlask[repair].enabled;
		repair++;
		// -----
		if (repair < repairPlask.Length) {
			Status = JobStatus.Waiting;
		}
		// -----
		Sound.Play(clipEndStadia);
		base.WorkerEndJob ();
		// Base end handling sets JobEnd and raises eventEndJob for a non-looping balance, so the
		// status is reset afterwards to reopen the job for the next stage.
		if (repair < repairPlask.Length) {
			Status = JobStatus.Waiting;
		} else {
			endRepaer = true;
			NowEndRepaer ();
		}
	}

	protected virtual void NowEndRepaer() {
		if (stoper != null) {
			stoper.activate = false;
		}
		if (repairPlaskShowNext != null) {
			repairPlaskShowNext.enabled = true;
		}
	}

	public override int GetStadiaOrder {
		get {
			// Stages left; with 4 planks and repair 1, this gives 3.
			return (repairPlask.Length - repair);
		}
	}

	public bool EndRepaer {
		get {
			return endRepaer;
		}
	}
}
