/*
 * Repair job whose planks advance one per loop hit: each hit hides the current plank and shows the
 * next. When the work ends, the train stopper is released before the base end handling runs.
 */
using UnityEngine;

public class JobAnimationBlock : Job {

	public MeshRenderer[] repairPlask;
	public AudioClip[] soundHit;
	public GameObject fxRepaer;
	public int repair;
	public TrainStopper stopper;


	protected override void FxLoopHit() {
		base.FxLoopHit();
		Sound.Play(soundHit);
		PlayFxHit(fxRepaer);
		// repair is both the hit counter and the index of the visible plank.
		repairPlask[repair++].enabled = false;
		if (repairPlask.Length > repair) {
			repairPlask[repair].enabled = true;
		}
	}
	
	public override void WorkerEndJob ()
	{
		if (stopper != null) {
			stopper.activate = false;
		}
		base.WorkerEndJob();
	}

}
