/*
 * Job that runs first as a repair with balanceRepair and afterwards as its normal job. Start swaps
 * the balances when repair is set. The first WorkerEndJob while repairing restores the normal
 * balance, swaps the mesh, plays effects and calls the EndRepair hook for subclasses.
 */
using UnityEngine;

public class JobRepair : Job {

	public MeshFilter plask;
	public Mesh meshRepair;
	public Mesh meshRepairEnd;
	public BalanceJob balanceRepair;
	public AudioClip clipHitRepair;
	public AudioClip clipRepairEnd;
	public bool repair;
	public GameObject prefFx;
	// ------
	private BalanceJob balanceWork;


	protected override void Start() {
		base.Start();
		if (repair) {
			plask.mesh = meshRepair;
			// The normal balance is saved only when the job starts out repairing, so it is
			// restored only in that case.
			balanceWork = balance;
			balance = balanceRepair;
		} else {
			plask.mesh = meshRepairEnd;
		}
	}

	protected override void FxLoopHit ()
	{
		base.FxLoopHit ();
		Sound.Play(clipHitRepair);
		if (prefFx != null) {
			PlayFxHit(prefFx);
		} else {
			ControllerFx.Add (FxType.Dust, transform.position);
		}
	}

	public override void WorkerEndJob ()
	{
		// Base end handling runs first, so the finished repair is scored with the repair balance
		// before the switch.
		base.WorkerEndJob ();
		if (repair) {
			repair = false;
			balance = balanceWork;
			plask.mesh = meshRepairEnd;
			if (prefFx != null) {
				PlayFxHit(prefFx);
			} else {
				ControllerFx.Add (FxType.Dust, transform.position);
			}
			Sound.Play(clipRepairEnd);
			EndRepair ();
		}
	}

	protected virtual void EndRepair() {

	}
}
