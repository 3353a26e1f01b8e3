/*
 * Acts as the office building, which is itself an upgradable job, and also owns the pool of
 * workers and routes every job request to them. Start spawns four workers, but only the first
 * countWorks of them take part in dispatch. Each finished office upgrade raises level and
 * countWorks by one and swaps the office renderer and the upgrade price. NewJob either sends the
 * nearest idle worker at once or, in multiclick mode, charges for the job and queues it. Update
 * then hands out at most one queued job per frame while a worker is free, and workerIcons mirror
 * how many active workers are idle.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuildingWorkCenter : Job {

	/// <summary>
	/// Singleton set in Awake and cleared in OnDestroy; jobs reach the office through it.
	/// </summary>
	public static BuildingWorkCenter _this;
	public Transform[] movePoint;
	/// <summary>
	/// Index into movePoint used as the spawn and gathering position; it becomes 1 after the first
	/// upgrade.
	/// </summary>
	public int ticMovePoint;
	public GameObject prefWorker;
	public Renderer[] workerIcons;
	public Renderer[] rendersOffice;
	public BalanceJob[] balanceUpdate;
	public AudioClip clipHitUpdate;
	public AudioClip clipEndUpdate;
	public Renderer updateArrow;
	// ----
	private int level;
	List<Worker> workers = new List<Worker>();
	/// <summary>
	/// Number of workers, counted from the front of workers, that are usable; it starts at 1 and is
	/// raised by each upgrade, and every loop over it assumes it never exceeds the four spawned
	/// workers.
	/// </summary>
	private int countWorks = 1;
	private bool multiClickMode = true;
	/// <summary>
	/// FIFO queue of jobs that are already paid for and waiting for a free worker in multiclick
	/// mode.
	/// </summary>
	private List<Job> multiClickList = new List<Job>();
	private Transform _trUpdateArrow;
	private float timerUpdateArrow;

	protected override void Awake() {
		base.Awake();
		_this = this;
	}

	void OnDestroy() {
		_this = null;
	}

	protected override void Start() {
		base.Start();
		multiClickMode = Profile.GetBool(Profile.Keys.GameModeMulticlick, true);
		// All four workers exist from the start, so an upgrade only has to raise countWorks;
		// workerIcons must have at least four entries for UpdateCounWorkers.
		for (int i = 0; i < 4; i++) {
			AddWorker();
		}
		updateArrow.enabled = false;
		// level starts at 0, so with officeMaxLevel 1 the office is finished at once and the
		// upgrade arrow stays hidden.
		if (level + 1 == BalanceLevel._this.officeMaxLevel) {
			Status = JobStatus.JobEnd;
		} else {
			updateArrow.enabled = true;
		}
		_trUpdateArrow = updateArrow.transform;
		UpdateCounWorkers();
	}

	public int GetLevel {
		get {
			return level;
		}
	}

	protected override void Update() {
		base.Update();
		// Pulses the arrow: every 2 seconds its scale snaps to 0.3 and then eases toward 0.5; at
		// 60 fps each frame closes about 6.7% of the remaining gap.
		if ((timerUpdateArrow += Time.deltaTime) > 2f) {
			timerUpdateArrow = 0f;
			_trUpdateArrow.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		}
		_trUpdateArrow.localScale = Vector3.Lerp(_trUpdateArrow.localScale, new Vector3(0.5f, 0.5f, 0.5f), 4f * Time.deltaTime);
		// multiclick system
		if (multiClickMode) {
			MultiClickCikl();
		}
	}

	public override void WorkerEndJob() {
		base.WorkerEndJob();
		// rendersOffice needs one entry for every reachable level, because the next entry is
		// switched on here.
		rendersOffice[level].enabled = false;
		level++;
		rendersOffice[level].enabled = true;
		ticMovePoint = 1;
		countWorks++;
		UpdateCounWorkers();
		ControllerFx.Add(FxType.Dust, transform.position);
		// balanceUpdate[level - 1] becomes the price of the next upgrade, so after the first
		// upgrade (level 1) index 0 is used; if the array is shorter, the previous balance stays.
		if ((level - 1) < balanceUpdate.Length) {
			balance = balanceUpdate[level - 1];
		}
		Sound.Play(clipEndUpdate);
		updateArrow.enabled = false;
		// Once the last level is reached, the office is marked ended and raises the end event;
		// otherwise the arrow invites the next upgrade.
		if (level + 1 == BalanceLevel._this.officeMaxLevel) {
			Status = JobStatus.JobEnd;
			EventEndJob();
		} else {
			updateArrow.enabled = true;
		}
		CloudPanel.UpdateEvent();
	}

	public override void WorkerStartJob (Worker worker)
	{
		base.WorkerStartJob (worker);
		updateArrow.enabled = false;
	}

	public override void PushingOn() {
		// JobEnd is accepted so that hovering a fully upgraded office still shows its info panel.
		if (Status == JobStatus.Waiting || Status == JobStatus.JobEnd) {
			if (level + 1 < BalanceLevel._this.officeMaxLevel) {
				bool red = false;
				if (BuildingWorkCenter._this.TestWorkerTo(this) != WorkerMessages.None) {
					red = true;
				}
				ShowPointer(true, red);
				CloudPanel._this.ShowPrice(this);
			} else {
				CloudPanel._this.ShowInfo(InfoType.Office, this);
			}
		}
	}

	protected override void FxLoopHit() {
		base.FxLoopHit();
		Sound.Play(clipHitUpdate);
		ControllerFx.Add(FxType.Dust, transform.position);
	}

	public Vector3 GetMovePoint {
		get {
			return movePoint[ticMovePoint].position;
		}
	}


	/// <summary>
	/// Each of the two mode checks covers one value of the bool, so a request always goes either
	/// straight to a worker or into the multiclick queue.
	/// </summary>
	public WorkerMessages NewJob(Job job) {
		// set job to worker
		if (multiClickMode == false) {
			return SendWorkerTo(job);
		}
		if (multiClickMode == true) {
			return MultiClickAdd(job);
		}
		return WorkerMessages.None;
	}

	/// <summary>
	/// The checks run in order: goods base under repair, affordability, status, idle worker,
	/// blocking jobs, then path. Payment and the status change to WorkerMove happen only after
	/// MoveToJob succeeds, so a failed dispatch costs nothing.
	/// </summary>
	private WorkerMessages SendWorkerTo(Job job) {
		WorkerMessages mess = WorkerMessages.None;
		// Job block
		if (job.typeJob == Jobs.Goods && JobGoodsBase._this != null && JobGoodsBase._this.repair) {
			return WorkerMessages.RepaerGoodsBase;
		}
		if (job.balance.IsPrice()) {
			if (job.Status == JobStatus.Waiting || job.Status == JobStatus.WaitingOrderMultiClick) {
				// search min distance worker
				Worker worker = GetWorkerMinDistance(job);
				if (worker != null) {
					if (job.IsBlockJobs() == false) {
						bool ok = worker.MoveToJob(job);
						if (ok) {
							CloudPanel._this.HidePanel();
							job.Status = JobStatus.WorkerMove;
							job.balance.PayDec();
							job.WorkerGoToJob();
							UpdateCounWorkers();
						} else {
							mess = WorkerMessages.NoPath;
						}
					} else {
						mess = WorkerMessages.NoPath;
					}
				} else {
					mess = WorkerMessages.NoWorker;
				}
			}
		} else {
			mess = WorkerMessages.NoGoods;
		}
		return mess;

	}

	/// <summary>
	/// Scans the active workers for the idle one nearest to the job's move point. The limit starts
	/// at 1000, so a worker farther than that is never picked; if no worker is idle, it returns
	/// null.
	/// </summary>
	private Worker GetWorkerMinDistance(Job job) {
		Worker worker = null;
		float minDistance = 1000;
		for (int i = 0; i < countWorks; i++) {
			if (workers[i].IsJob == false) {
				float dist = workers[i].GetDistanceTo(job.GetPointForMove());
				if (dist < minDistance) {
					minDistance = dist;
					worker = workers[i];
				}
			}
		}
		return worker;
	}
	
	/// <summary>
	/// Dry run of dispatch that charges nothing, used to colour the pointer red or green. In direct
	/// mode it tests the last idle active worker for a path and for blocking jobs. In multiclick
	/// mode it only tests a path from workers[0], because a queued job waits for any worker.
	/// </summary>
	public WorkerMessages TestWorkerTo(Job job) {
		// test worker free
		WorkerMessages mess = WorkerMessages.None;
		if (job.typeJob == Jobs.Goods && JobGoodsBase._this != null &&  JobGoodsBase._this.repair) {
			return WorkerMessages.RepaerGoodsBase;
		}
		if (job.balance.IsPrice()) {
			if (job.Status == JobStatus.Waiting || job.Status == JobStatus.WaitingOrderMultiClick) {
				if (multiClickMode == false) {
					Worker worker = null;
					for (int i = 0; i < countWorks; i++) {
						if (workers[i].IsJob == false) {
							worker = workers[i];
						}
					}
					if (worker != null) {
						bool ok = worker.IsPathToJob(job);
						if (ok == false) {
							mess = WorkerMessages.NoPath;
						}
						if (job.IsBlockJobs()) {
							mess = WorkerMessages.NoPath;
						}
					} else {
						mess = WorkerMessages.NoWorker;
					}
				} else {
					bool ok = workers[0].IsPathToJob(job);
					if (ok == false) {
						mess = WorkerMessages.NoPath;
					}
				}
			}
		} else {
			mess = WorkerMessages.NoGoods;
		}
		return mess;
		
	}

	/// <summary>
	/// Works as a toggle. A Waiting job that is affordable, unblocked and reachable is charged and
	/// queued. Clicking a job that is already queued removes it and refunds the price without
	/// effects.
	/// </summary>
	private WorkerMessages MultiClickAdd(Job job) {
		WorkerMessages mess = WorkerMessages.None;
		// Job block
		if (job.typeJob == Jobs.Goods && JobGoodsBase._this != null &&  JobGoodsBase._this.repair) {
			return WorkerMessages.RepaerGoodsBase;
		}
		if (job.Status == JobStatus.Waiting) {
			if (job.balance.IsPrice()) {
				if (job.IsBlockJobs() == false) {
					// workers[0] stands in for every worker when checking that a path exists.
					bool ok = workers[0].IsPathToJob(job);
					if (ok) {
						multiClickList.Add(job);
						job.Status = JobStatus.WaitingOrderMultiClick;
						job.balance.PayDec();
						CloudPanel._this.HidePanel();
					} else {
						mess = WorkerMessages.NoPath;
					}
				} else {
					mess = WorkerMessages.NoPath;
				}
			} else {
				mess = WorkerMessages.NoGoods;
			}
		} else if (job.Status == JobStatus.WaitingOrderMultiClick) {
			multiClickList.Remove(job);
			job.Status = JobStatus.Waiting;
			job.balance.PayIncNoFX();
		}
		return mess;
	}

	/// <summary>
	/// Takes the oldest queued job (foreach with break returns the first element) only when some
	/// active worker is idle. If the move fails, the job goes back to Waiting and is refunded,
	/// because it has already left the queue.
	/// </summary>
	private void MultiClickCikl() {
		if (IsFreeWorker) {
			Job job = null;
			if (multiClickList.Count > 0) {
				foreach (Job inJob in multiClickList) {
					job = inJob;
					break;
				}
			}
			if (job != null) {
				multiClickList.Remove(job);
				Worker worker = GetWorkerMinDistance(job);
				bool ok = worker.MoveToJob(job);
				if (ok) {
					job.Status = JobStatus.WorkerMove;
					job.WorkerGoToJob();
					UpdateCounWorkers();
				} else {
					job.Status = JobStatus.Waiting;
					job.balance.PayIncNoFX();
				}
			}
		}
	}


	public bool IsFreeWorker {
		get {
			for (int i = 0; i < countWorks; i++) {
				if (workers[i].IsJob == false) {
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Counts the idle workers among the active ones and lights that many icons from the left; for
	/// example, with countWorks 3 and one worker busy, icons 0 and 1 are on.
	/// </summary>
	public void UpdateCounWorkers() {
		int count = 0;
		for (int i = 0; i < countWorks; i++) {
			if (workers[i].IsJob == false) {
				count++;
			}
		}
		// clean
		for (int i = 0; i < 4; i++) {
			// Every icon is switched off first, so icons left over from a higher count do not stay
			// lit.
			workerIcons[i].enabled = false;
		}
		for (int i = 0; i < count; i++) {
			workerIcons[i].enabled = true;
		}
	}

	/// <summary>
	/// Places the new worker at the current move point and links it back to this office.
	/// </summary>
	private void AddWorker() {
		GameObject obj = Instantiate(prefWorker);
		obj.transform.position = GetMovePoint;
		Worker worker = obj.GetComponent<Worker>();
		workers.Add(worker);
		worker.SetBuildingWorkCenter(this);
	}

	public override string GetDescriptions() {
		// The level is shown 1-based; with level 2 the text reads "OFFICE-LEVEL 3", followed by
		// "3" and the localized worker text.
		string desc = Localization.GetText("OFFICE-LEVEL") + " " + (level + 1).ToString() + "\n";
		if (level == 0) {
			desc = desc + Localization.GetText("1WORKER-IS-AVAILABLE");
		} else {
			desc = desc + (level + 1).ToString() + Localization.GetText("2-3-WORKERS-ARE-AVAILABLE.");
		}
		if (level + 1 < BalanceLevel._this.officeMaxLevel) {
			desc = desc + "\n" + Localization.GetText("(UPGRADE-WILL-ADD-A-WORKER)");
		}
		return desc;
	}
}
