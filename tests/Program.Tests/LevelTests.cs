/*
 * Drives a hand-built level scene through pointing, clicks and simulated time to check the job
 * cycle: charging the price, sending a worker, working, ending, scoring and the walk home. Each
 * test calls LevelScene.Build with a localization, a flag that decides whether clicks queue, a
 * number and starting goods, then adds jobs. It must then call TakeClickToStart, since clicks
 * before it are ignored. Host.Run, Host.Frame and the RunUntil helpers advance the clock, so the
 * asserts after them depend on elapsed seconds. Bank, Scores and Localization are read as statics.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : TestBase
{
	// A worker at home is hidden (its shadow too).
	static bool Home(Worker w) => !w.shadow.enabled;

	[Fact]
	public void AClickedTreeIsPaidWorkedEndedAndScoredAndTheWorkerComesHome()
	{
		// The true flag lets clicks queue; with 10 cash and a tree priced 4, the click below
		// leaves 6.
		LevelScene level = LevelScene.Build(NewLocalization(), true, 1, (Goods.Cash, 10));
		// Trace on, so WorkerTrace objects must exist once the worker has walked for half a
		// second.
		level.Balance.isWorkerTrace = true;
		JobTree tree = level.AddTree(new Vector3(2, 0, 1), 4);
		// Needed for the GUITimerWork bar checked while the worker is at the tree.
		tree.balance.showTimerWork = true;
		int ended = 0;
		// Counts eventEndJob calls; the job must raise it exactly once.
		tree.eventEndJob += j => ended++;
		level.TakeClickToStart();
		// Hovering alone opens the info cloud: its first line is the localized NEEDED label with
		// the price 4, and the pointer mesh is green because 10 cash covers it.
		level.Point(tree.transform.position);
		Assert.True(level.Cloud.goPanel.activeSelf);
		Assert.Equal(new[] { Localization.GetText("NEEDED"), "4" }, new[] { level.Cloud.lines[0].text.text, level.Cloud.lines[0].numbers[0].text });
		Assert.Equal(tree.jobPointer.green, tree.jobPointer.meshFilter.sharedMesh);

		// Payment happens at click time, not on arrival: the status is WorkerMove and both the
		// bank and its GUI element already read 6.
		level.Click(tree);
		Worker w = level.Workers[0];
		WorkerThings axe = w.GetComponentInChildren<WorkerThings>();
		Assert.Equal(JobStatus.WorkerMove, tree.Status);
		Assert.Equal(6, Bank.GetValue(Goods.Cash));
		Assert.Equal("6", level.Element(Goods.Cash).number.text);
		// While walking, the axe renderer is off; it comes back only after the worker reaches the
		// tree.
		Host.Run(0.5f);
		Assert.False(axe._render.enabled);
		Assert.NotEmpty(Object.FindObjectsOfType<WorkerTrace>());
		// RunUntil returns false if the status is not reached within the given seconds, so the
		// walk is bounded at 5 s and must end within 0.2 of inMove.
		Assert.True(LevelScene.RunUntil(tree, JobStatus.Worker, 5f));
		Assert.True((w.transform.position - tree.inMove.position).magnitude < 0.2f);
		Host.Run(0.5f);
		Assert.True(axe._render.enabled);
		// The work timer bar has grown past a tenth of its width, so progress is being drawn.
		Assert.True(Object.FindObjectsOfType<GUITimerWork>().Single().line.localScale.x > 0.1f);

		// The tree is worth 10 level points; once ended it stops rendering and its collider is
		// off, so it cannot be clicked again.
		Assert.True(LevelScene.RunUntil(tree, JobStatus.JobEnd, 2f));
		Assert.Equal(1, ended);
		Assert.Equal(10, Scores.GetScores(ScoresType.Level));
		Assert.Equal("10", level.Scores.num.text);
		Assert.False(tree.plaskTreeRender.enabled || tree.GetComponent<Collider>().enabled);
		// The worker then walks back to the office move point and hides, and its office icon
		// lights up again.
		Assert.True(Host.RunUntil(() => Home(w), 5f));
		Assert.True((w.transform.position - level.Office.GetMovePoint).magnitude < 0.2f);
		Assert.True(level.Office.workerIcons[0].enabled);
	}

	[Fact]
	public void AJobWithoutGoodsShowsNoGoodsAndStaysWaiting()
	{
		// Only 1 cash against the tree's price of 4: the pointer turns red, the cloud shows the
		// missing amount 3 (4 - 1), and the cash element plays its red animator state.
		LevelScene level = LevelScene.Build(NewLocalization(), true, 1, (Goods.Cash, 1));
		JobTree tree = level.AddTree(new Vector3(2, 0, 1), 4);
		// A second job costing 2 Stone, none of which is held, so all 2 are reported missing.
		Job quarry = level.AddJob<Job>(new Vector3(2, 0, -2), 0, j => (j.balance.payGoods, j.balance.payCount) = (new[] { Goods.Stone }, new[] { 2 }));
		level.TakeClickToStart();
		level.Point(tree.transform.position);
		Assert.Equal(tree.jobPointer.red, tree.jobPointer.meshFilter.sharedMesh);
		level.Click(tree);
		Assert.Equal(Localization.GetText("NOT-ENOUGH-RESOURCES!"), level.Cloud.lineInfo.text.text);
		Assert.Equal(level.Cloud.lineInfo.sNoGoods, level.Cloud.lineInfo.ico.sprite);
		Assert.Equal("3", level.Cloud.lines[0].numbers[0].text);
		Assert.Equal("gui_bank_fxRed", level.Element(Goods.Cash).GetComponent<Animator>().CurrentState);

		level.Click(quarry); // Stone never held: its bank element is still hidden
		Assert.Contains(Localization.GetText("NOT-ENOUGH"), level.Cloud.lines[0].text.text);
		Assert.Equal("2", level.Cloud.lines[0].numbers[0].text);
		Assert.False(level.Element(Goods.Stone).gameObject.activeSelf);
		// After a second nothing has started: both jobs wait, the cash is untouched and the worker
		// took no job, so a refused click costs nothing.
		Host.Run(1f);
		Assert.Equal(new[] { JobStatus.Waiting, JobStatus.Waiting }, new[] { tree.Status, quarry.Status });
		Assert.Equal(1, Bank.GetValue(Goods.Cash));
		Assert.False(level.Workers[0].IsJob);
	}

	[Fact]
	public void WithTheOnlyWorkerBusyAJobShowsNoWorkersAndStaysWaiting()
	{
		// Flag false and one worker: a second click while the worker is busy is refused rather
		// than queued.
		LevelScene level = LevelScene.Build(NewLocalization(), false, 1, (Goods.Cash, 10));
		JobTree first = level.AddTree(new Vector3(2, 0, 1), 2), second = level.AddTree(new Vector3(2, 0, -2), 2);
		level.TakeClickToStart();
		level.Click(first);
		Assert.Equal(JobStatus.WorkerMove, first.Status);
		level.Click(second);
		Assert.Equal(Localization.GetText("WORKER-NOT-AVAILABLE"), level.Cloud.lineInfo.text.text);
		Assert.Equal(second.jobPointer.red, second.jobPointer.meshFilter.sharedMesh);
		Host.Run(1f);
		Assert.Equal(JobStatus.Waiting, second.Status);
		// 10 minus the first tree's 2; the refused second tree was never charged.
		Assert.Equal(8, Bank.GetValue(Goods.Cash));
	}

	[Fact]
	public void QueuedJobsInMulticlickModeArePaidAtOnceAndServedInTurn()
	{
		// Flag true: the second click queues instead of being refused.
		LevelScene level = LevelScene.Build(NewLocalization(), true, 1, (Goods.Cash, 10));
		JobTree first = level.AddTree(new Vector3(2, 0, 1), 2), second = level.AddTree(new Vector3(2, 0, -2), 3);
		level.TakeClickToStart();
		level.Click(first);
		level.Click(second);
		Assert.Equal(JobStatus.WorkerMove, first.Status);
		Assert.Equal(JobStatus.WaitingOrderMultiClick, second.Status);
		Assert.True(second.icoClick.enabled);
		// Both prices are taken at click time: 10 - 2 - 3 = 5.
		Assert.Equal(5, Bank.GetValue(Goods.Cash));
		Assert.True(LevelScene.RunUntil(first, JobStatus.JobEnd));
		Assert.Equal(JobStatus.WaitingOrderMultiClick, second.Status);
		// The queued job does not start in the frame the first one ends; it needs one more frame
		// to take the worker.
		Host.Frame();
		Assert.Equal(JobStatus.WorkerMove, second.Status);
		Assert.True(LevelScene.RunUntil(second, JobStatus.JobEnd));
		// Two trees at 10 points each.
		Assert.Equal(20, Scores.GetScores(ScoresType.Level));

		// A queued job clicked again leaves the queue and its price comes back.
		level.Click(first = level.AddTree(new Vector3(-1, 0, 2), 2));
		// Two more trees cost 2 + 3 from the remaining 5, leaving 0; clicking the queued one again
		// refunds its 3.
		level.Click(second = level.AddTree(new Vector3(1, 0, 2), 3));
		Assert.Equal(0, Bank.GetValue(Goods.Cash));
		level.Click(second);
		Assert.Equal(JobStatus.Waiting, second.Status);
		Assert.Equal(3, Bank.GetValue(Goods.Cash));
	}

	[Fact]
	public void AnOfficeUpgradeAddsAWorker()
	{
		LevelScene level = LevelScene.Build(NewLocalization(), true, 2, (Goods.Cash, 10));
		BuildingWorkCenter office = level.Office;
		JobTree first = level.AddTree(new Vector3(2, 0, 1), 1), second = level.AddTree(new Vector3(2, 0, -2), 1);
		level.TakeClickToStart();
		Assert.Equal(1, office.workerIcons.Count(r => r.enabled));
		// Clicking the office starts its upgrade as a job, which costs 2 here (10 to 8).
		level.Click(office);
		Assert.True(LevelScene.RunUntil(office, JobStatus.JobEnd));
		Assert.Equal(1, office.GetLevel);
		Assert.Equal(8, Bank.GetValue(Goods.Cash));
		// Upgrade level 1 swaps the office renderers from index 0 to 1 and replaces its balance
		// with balanceUpdate[0].
		Assert.False(office.rendersOffice[0].enabled);
		Assert.True(office.rendersOffice[1].enabled);
		Assert.Same(office.balanceUpdate[0], office.balance);
		// The second enabled worker icon comes with a second worker, so both trees start walking
		// at once.
		Assert.Equal(2, office.workerIcons.Count(r => r.enabled));
		level.Click(first);
		level.Click(second);
		Assert.Equal(new[] { JobStatus.WorkerMove, JobStatus.WorkerMove }, new[] { first.Status, second.Status });
	}

	[Fact]
	public void AnActiveSlowZoneSlowsWorkersUntilItIsRepaired()
	{
		LevelScene level = LevelScene.Build(NewLocalization(), true, 1);
		// A zone tagged WorkerStopper at (3, 0, -1) with radius 1.5; the tiles job is placed
		// beside its centre.
		GameObject zone = new GameObject("WorkerStopper") { tag = "WorkerStopper" };
		zone.transform.position = new Vector3(3, 0, -1);
		WorkerStopper stopper = zone.AddComponent<WorkerStopper>();
		stopper.activate = true;
		stopper.radios = 1.5f;
		JobSlowMoveWorkres tiles = level.AddJob<JobSlowMoveWorkres>(new Vector3(3, 0, -0.3f), 0, j =>
		{
			j.badPlask = j.gameObject.AddComponent<MeshRenderer>();
			j.stopper = stopper;
			j.soundHit = new[] { level.Clip };
			j.fxRepaer = level.DustFx;
		});
		level.TakeClickToStart();
		level.Click(tiles);
		Worker w = level.Workers[0];
		// Distance covered in 0.2 s of simulated time, used as a speed measure.
		float Walk() { Vector3 p = w.transform.position; Host.Run(0.2f); return (w.transform.position - p).magnitude; }
		float outside = Walk();
		Host.RunUntil(() => w.transform.position.x > 2f, 5f);
		Host.Frame();
		float inside = Walk();
		// Inside the active zone the worker covers less than half the distance it covers outside.
		Assert.True(inside < outside / 2f, inside + " " + outside);

		// Ending the tiles job deactivates the stopper and hides badPlask; afterwards the speed
		// matches the outside measure to two decimals.
		Assert.True(LevelScene.RunUntil(tiles, JobStatus.JobEnd));
		Assert.False(stopper.activate || tiles.badPlask.enabled);
		Host.Frame();
		Assert.Equal(outside, Walk(), 2);
	}

	[Fact]
	public void ABlockedJobSaysNoPathAndPointsAtItsBlockerUntilThatOneEnds()
	{
		LevelScene level = LevelScene.Build(NewLocalization(), true, 1, (Goods.Cash, 10));
		JobTree blocker = level.AddTree(new Vector3(2, 0, 1), 1), blocked = level.AddTree(new Vector3(2, 0, -2), 1);
		// Listing the blocker in jobsBlockMove makes the blocked job refuse to start until the
		// blocker has ended.
		blocked.jobsBlockMove = new Job[] { blocker };
		level.TakeClickToStart();
		level.Click(blocked);
		Assert.Equal(Localization.GetText("NO-PASSING"), level.Cloud.lineInfo.text.text);
		// An ArrowPointer is placed at the blocker's x to show what to clear first; the refused
		// job stays Waiting and unpaid.
		Assert.Equal(blocker.transform.position.x, Object.FindObjectsOfType<ArrowPointer>().Single().transform.position.x);
		Assert.Equal(JobStatus.Waiting, blocked.Status);
		Assert.Equal(10, Bank.GetValue(Goods.Cash));
		level.Click(blocker);
		Assert.True(LevelScene.RunUntil(blocker, JobStatus.JobEnd));
		// Once the blocker has ended, the same click goes through.
		level.Click(blocked);
		Assert.Equal(JobStatus.WorkerMove, blocked.Status);
	}

	[Fact]
	public void ClicksReachJobsOnlyAfterClickToStartAndNotOverTheUiOrAMeshButton()
	{
		LevelScene level = LevelScene.Build(NewLocalization(), true, 1, (Goods.Cash, 10));
		JobTree tree = level.AddTree(new Vector3(2, 0, 1), 1);
		// A frame runs the workers' start, yet the click is still ignored before TakeClickToStart.
		Host.Frame(); // the workers start
		level.Click(tree);
		Assert.Equal(JobStatus.Waiting, tree.Status);
		level.TakeClickToStart();

		// With the pointer inside the UI block and over an event-system object, the click neither
		// starts the job nor opens the cloud.
		level.UIBlock.OnPointerEnter(null);
		level.EventSystem.PointerOverGameObject = true;
		level.Click(tree);
		Assert.Equal(JobStatus.Waiting, tree.Status);
		Assert.False(level.Cloud.goPanel.activeSelf);
		level.UIBlock.OnPointerExit(null);
		level.EventSystem.PointerOverGameObject = false;

		// A mesh button under the GUI camera at the same screen point as the tree.
		GameObject button = new GameObject("button") { layer = LayerMask.NameToLayer("MGUI") };
		button.transform.position = tree.transform.position + level.GuiCamera.transform.position - level.Camera.transform.position;
		button.AddComponent<BoxCollider>();
		// While an active MGUI-layer collider is under the pointer, the job click is swallowed;
		// deactivating the button lets the next click through.
		level.Click(tree);
		Assert.Equal(JobStatus.Waiting, tree.Status);
		button.SetActive(false);
		level.Click(tree);
		Assert.Equal(JobStatus.WorkerMove, tree.Status);
	}

	[Fact]
	public void ACargoJobEndsAfterItsHitsAndPaysItsBarterWhenTheWorkerIsHome()
	{
		LevelScene level = LevelScene.Build(NewLocalization(), true, 1);
		// A job with no work time that ends on a hit count: three passes of the hit loop, then
		// hitTimerPastEnd; as cargo, its barter of 5 Wood is paid on the worker's return.
		Job job = level.AddJob<Job>(new Vector3(2, 0, 1), 0, j =>
		{
			j.balance.timeForJob = 0f;
			j.balance.hitLoop = true;
			j.balance.hitLoopMaxTimer = 0.2f;
			j.balance.hitLoopCountToEndJob = 3;
			j.balance.hitTimerPastEnd = 0.3f;
			j.balance.cargo = true;
			j.balance.barterGoods = new[] { Goods.Wood };
			j.balance.barterCount = new[] { 5 };
		});
		level.TakeClickToStart();
		level.Click(job);
		Worker w = level.Workers[0];
		Assert.True(LevelScene.RunUntil(job, JobStatus.Worker));
		// The animation (1 s clip at speed 2.5) passes 0.2 at 0.08, 0.48 and 0.88 s; 0.3 s more.
		Assert.False(LevelScene.RunUntil(job, JobStatus.JobEnd, 1.1f));
		// 0.88 + 0.3 = 1.18 s after arrival, so the job is still running at 1.1 s and ends within
		// the next 0.2 s.
		Assert.True(LevelScene.RunUntil(job, JobStatus.JobEnd, 0.2f));
		// At job end the Wood is not yet paid and the worker still counts as on a job.
		Assert.Equal(0, Bank.GetValue(Goods.Wood));
		Assert.True(w.IsJob);
		Assert.True(Host.RunUntil(() => Home(w), 5f));
		// The payment lands when the worker is home, along with an FXGoodsAdd effect.
		Assert.Equal(5, Bank.GetValue(Goods.Wood));
		Assert.False(w.IsJob);
		Assert.NotNull(Object.FindObjectOfType<FXGoodsAdd>());
	}
}
