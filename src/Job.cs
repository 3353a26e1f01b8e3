/*
 * Base for every clickable task a worker performs, driven by Status: Waiting, optionally
 * WaitingOrderMultiClick, then WorkerMove, then Worker, and finally JobEnd, or back to Waiting for
 * looping balances. After WorkerStartJob, Update ends the work either when balance.timeForJob
 * seconds have passed or after hitLoopCountToEndJob animation hits plus a hitTimerPastEnd delay.
 * Either path calls WorkerEndJob, which frees the worker, adds scores and raises eventEndJob for
 * non-looping jobs. Clicks and hovers are passed on to the office singleton for dispatch.
 */
using UnityEngine;

public class Job : MonoBehaviour {

	public event EventHandlerJob eventEndJob;

	public Jobs typeJob;
	public BalanceJob balance;
	// -----
	public Renderer icoClick;
	public Transform inMove;
	public bool rotateOnPointIs;
	public float rotateOnPointY;
	public bool rotateOnCenter;
	public JobPointer jobPointer;
	public string tagDescriptionsJob;
	/// <summary>
	/// The job counts as blocked until every job listed here has reached JobEnd.
	/// </summary>
	public Job[] jobsBlockMove;
	public float cloudPanelMoveUp;
	public float cloudPanelMoveDown;
	public Transform[] pointsFx;
	// -----
	private JobStatus status = JobStatus.Waiting;
	/// <summary>
	/// True from WorkerStartJob until the timer or hit count ends the work.
	/// </summary>
	private bool startWork;
	protected Worker worker;
	protected float timer;
	// ----
	private bool fxIsHit;
	protected int countHit;
	private bool hitEndCount;
	private float hitEndTimer;
	private Transform _tr;


	protected virtual void Awake() {
		_tr = transform;
	}
	
	protected virtual void Start() {
	}

	protected virtual void Update() {
		if (startWork) {
			// A timeForJob of 0 turns off the timed ending, so only the hit loop can finish such a
			// job.
			if (balance.timeForJob > 0) {
				if ((timer += Time.deltaTime) >= balance.timeForJob) {
					timer = 0;
					startWork = false;
					WorkerEndJob ();
				}
			}
			if (balance.timeForJob > 0f) {
				if(timer > 0f) {
					worker.TimerWork.SetSize(timer / balance.timeForJob);
				}
			}
			// loop hits
			if (balance.hitLoop) {
				// A hit fires once each time the worker's animation time crosses hitLoopMaxTimer;
				// fxIsHit re-arms only when the animation time drops below it again, that is, on
				// the next cycle.
				if (worker.GetAnimTime() < balance.hitLoopMaxTimer) {
					fxIsHit = false;
				}
				if (fxIsHit == false && worker.GetAnimTime() >= balance.hitLoopMaxTimer) {
					countHit++;
					FxLoopHit();
					fxIsHit = true;
					if (balance.hitLoopCountToEndJob > 0 && countHit >= balance.hitLoopCountToEndJob) {
						// Work stops here, but WorkerEndJob waits for the hitTimerPastEnd delay
						// below so that the last hit can play out.
						startWork = false;
						hitEndCount = true;
						hitEndTimer = 0f;
					}
				}
				if (balance.hitLoopCountToEndJob > 0) {
					// Hit progress drives the worker's bar; for example, 3 of 5 hits gives 0.6.
					worker.TimerWork.SetSize((float)countHit / balance.hitLoopCountToEndJob);
				}
			}
		}
		if (hitEndCount) {
			if ((hitEndTimer += Time.deltaTime) > balance.hitTimerPastEnd) {
				hitEndCount = false;
				WorkerEndJob ();
			}
		}
	}

	public JobStatus Status {
		get {
			return status;
		}
		set {
			if (icoClick != null) {
				// The click icon shows while the job is queued or a worker is on the way.
				icoClick.enabled = (value == JobStatus.WorkerMove || value == JobStatus.WaitingOrderMultiClick) ? true : false;
			}
			status = value;
		}
	}

	protected virtual void FxLoopHit() {

	}

	public virtual void WorkerStartJob(Worker worker) {
		Status = JobStatus.Worker;
		this.worker = worker;
		if (balance.showTimerWork) {
			worker.TimerWork.Activate(worker);
		}
		// worker show
		if (balance.hideInPoint) {
			worker.Show = false;
		}
		startWork = true;
		hitEndCount = false;
		countHit = 0;
	}

	public virtual void WorkerGoToJob() {
		ShowPointer(false, false);
	}
	
	public virtual void WorkerEndJob() {
		// Relies on the worker that WorkerStartJob set. A non-looping job ends and raises its
		// event, while a looping job reopens as Waiting.
		worker.TimerWork.Show = false;
		CloudPanel.UpdateEvent();
		if (balance.loopJob == false) {
			Status = JobStatus.JobEnd;
			EventEndJob();
		} else {
			Status = JobStatus.Waiting;
		}
		worker.JobComlited();
		// worker show
		if (balance.hideInPoint) {
			worker.Show = true;
		}
		Scores.AddOnLevel(balance.scores);
	}

	public virtual int GetStadiaOrder {
		get {
			return 0;
		}
	}

	protected virtual void EventEndJob() {
		if (eventEndJob != null) {
			eventEndJob(this);
		}
	}

	// Listeners
	public virtual void ClickOn() {
		// A click on a queued job reaches NewJob again, and in multiclick mode that cancels the
		// order. A successful click on the job type the tutorial waits for completes that help
		// step.
		if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick) {
			// info panel
			WorkerMessages mess = BuildingWorkCenter._this.NewJob(this);
			if (mess == WorkerMessages.NoGoods) {
				CloudPanel._this.ShowNoGoods(this);
			}
			if (mess == WorkerMessages.NoWorker) {
				CloudPanel._this.ShowInfo(InfoType.NoWorkers, this);
			}
			if (mess == WorkerMessages.NoPath) {
				CloudPanel._this.ShowInfo(InfoType.NoPath, this);
			}
			if (mess == WorkerMessages.RepaerGoodsBase) {
				CloudPanel._this.ShowInfo(InfoType.GoobsBaseRepaer, this);
			}
			if (mess == WorkerMessages.None) {
				if (HelpController.WaitingClickOnJobs != Jobs.None) {
					if (HelpController.WaitingClickOnJobs == typeJob) {
						HelpElement.EventEndHelpElement();
					}
				}
			}
		}

	}

	public virtual void PushingOn() {
		if (Status == JobStatus.Waiting || Status == JobStatus.WaitingOrderMultiClick) {
			// The price panel is skipped for a queued job, and its pointer is forced green,
			// because clicking it again only cancels the order.
			if (Status != JobStatus.WaitingOrderMultiClick) {
				CloudPanel._this.ShowPrice (this);
			}
			// show pointer
			bool red = false;
			if (BuildingWorkCenter._this.TestWorkerTo(this) != WorkerMessages.None) {
				red = true;
			}
			if (Status == JobStatus.WaitingOrderMultiClick) {
				red = false;
			}
			ShowPointer(true, red);
		}
	}

	public virtual void PushingOut() {
		ShowPointer(false, false);
	}

	public Vector3 GetPointForMove() {
		return inMove.position;
	}

	public void ShowPointer (bool show, bool redMode = false) {
		if (jobPointer != null) {
			jobPointer.Show = show;
			jobPointer.RedMode = redMode;
		}
	}

	public Vector3 GetPos {
		get {
			return _tr.position;
		}
	}

	public bool IsBlockJobs() {
		// An empty jobsBlockMove never blocks.
		foreach (Job job in jobsBlockMove) {
			if (job.Status != JobStatus.JobEnd) {
				return true;
			}
		}
		return false;
	}

	public virtual string GetDescriptionsTag() {
		return tagDescriptionsJob;
	}

	public virtual string GetDescriptions() {
		return string.Empty;
	}

	public virtual float GetProgress() {
		return 1f;
	}

	protected void PlayFxHit(GameObject prefFx) {
		// Without effect points, one effect spawns at the job's own position.
		if (pointsFx.Length == 0) {
			Instantiate(prefFx, transform.position, new Quaternion());
		} else {
			for (int i = 0; i < pointsFx.Length; i++) {
				Instantiate(prefFx, pointsFx[i].position, new Quaternion());
			}
		}
	}
}
