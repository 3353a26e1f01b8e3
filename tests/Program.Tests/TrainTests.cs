/*
 * Tests for the level train, its rent and the jobs along its track, plus the menu train, all
 * driven in simulated time. Helpers build each part as a shown child, and Guide objects turn a
 * "Direction0" animation's time into a position on a straight line so the assertions can compare x
 * positions. Level wires a Train whose route along z = 3 runs from x = -8 to 8 in 2 s.
 * Host.RunUntil returns false when its condition is not met within the timeout, so a false call
 * followed by a true call pins down when an event happens.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A route clip's curve (stand-in clips have none): the object on a straight track by its "Direction0" time.</summary>
public class RouteCurve : MonoBehaviour
{
	/// <summary>
	/// The two ends of the line; the object is at from at time 0 and at to once the time reaches
	/// the clip's length.
	/// </summary>
	public Vector3 from, to;

	void LateUpdate()
	{
		AnimationState s = GetComponent<Animation>()["Direction0"];
		// Vector3.Lerp clamps its fraction, so past the clip's length the object stays at to. For
		// example, with a length of 4, a time of 1 and a path from -8 to 8, x is -4.
		if (s != null && s.enabled) transform.position = Vector3.Lerp(from, to, s.time / s.length);
	}
}

public class TrainTests : TestBase
{
	/// <summary>A shown child part; with a clip name, an Animation holding that (looping) clip.</summary>
	static Transform Part(Transform parent, string clip = null)
	{
		// The GameObject is named after the clip, or "part" when there is no clip.
		GameObject go = new GameObject(clip ?? "part");
		go.transform.SetParent(parent, false);
		go.AddComponent<MeshRenderer>();
		// The clip is added under its own name, so Animation[clip] finds it; it lasts 1 s and
		// loops.
		if (clip != null) go.AddComponent<Animation>().AddClip(new AnimationClip { name = clip, length = 1f, wrapMode = WrapMode.Loop }, clip);
		return go.transform;
	}

	static Transform Guide(Transform parent, float z, float half = 8f)
	{
		Transform t = Part(parent);
		// This Animation starts with no clips, so RouteCurve does nothing until an enabled
		// "Direction0" state exists on it.
		t.gameObject.AddComponent<Animation>();
		RouteCurve c = t.gameObject.AddComponent<RouteCurve>();
		(c.from, c.to) = (new Vector3(-half, 0, z), new Vector3(half, 0, z));
		return t;
	}

	static ParticleSystem Smoke(Transform parent) => Part(parent).gameObject.AddComponent<ParticleSystem>();
	static MeshRenderer Rend(Transform parent) => Part(parent).GetComponent<MeshRenderer>();
	static MeshFilter Filter(Transform parent) => Part(parent).gameObject.AddComponent<MeshFilter>();

	static IcoPingPong Ico(Transform parent)
	{
		IcoPingPong ico = Part(parent).gameObject.AddComponent<IcoPingPong>();
		// The icon's renderer is the MeshRenderer that Part added to the same object.
		ico.ico = ico.GetComponent<Renderer>();
		return ico;
	}

	/// <summary>A train's parts on a track along z: guides of the route and two wagons, locos, tenders, spare wagons, smokes.</summary>
	static (Transform, Transform[], Transform, Transform, Transform, Transform, Transform[], ParticleSystem, ParticleSystem, ParticleSystem, ParticleSystem) Parts(Transform r, float z) =>
		(Guide(r, z), new[] { Guide(r, z), Guide(r, z) }, Part(r, "Moving"), Part(r, "Moving"), Part(r, "Take 001"), Part(r, "Take 001"),
		new[] { Part(r, "Take 001"), Part(r, "Take 001") }, Smoke(r), Smoke(r), Smoke(r), Smoke(r));

	static int Cash => Bank.GetValue(Goods.Cash);
	/// <summary>
	/// This is the playback speed of the train's route state; the tests read 0 as the train being
	/// held at a stopper while it is still on its run.
	/// </summary>
	static float Speed => Train._this.trDirection.GetComponent<Animation>()["Direction0"].speed;
	static bool Moving() => Train._this.IsMoving();

	/// <summary>A stopper on the train's track (z = 3) at x.</summary>
	static TrainStopper Stopper(float x, float speed, bool active = true)
	{
		TrainStopper s = new GameObject("TrainStopper") { tag = "TrainStopper" }.AddComponent<TrainStopper>();
		// z = 3 is the track of Level's train, so the stopper lies on its route. radios is 1.5 and
		// speedStoping is 10 for every stopper.
		s.transform.position = new Vector3(x, 0, 3);
		(s.speedTrain, s.radios, s.speedStoping, s.activate) = (speed, 1.5f, 10f, active);
		return s;
	}

	/// <summary>The level with its train on a route along z = 3 from x = -8 to 8 (a 4 s clip at speed 2), no rent.</summary>
	static LevelScene Level(params (Goods, int)[] goods)
	{
		LevelScene l = LevelScene.Build(NewLocalization(), true, 1, goods);
		Train t = l.Train;
		(t.trDirection, t.vagonsDirection, t.trTrain, t.trTrain2, t.trTrain1Coal, t.trTrain2Coal, t.vagonsRnd,
			t.smokeBlack, t.smokeWhite, t.smokeBlack2, t.smokeWhite2) = Parts(t.transform, 3);
		(t.vagons, t.speedTrain) = (new Transform[2], 2f);
		// There is one route clip of 4 s, which at speedTrain 2 gives a 2 s run from x = -8 to 8.
		t.clipDirections = new[] { new AnimationClip { name = "route", length = 4f } };
		// Every sound slot shares the level's single clip.
		t.clipTootSmall = t.clipTootWaiting = new[] { l.Clip };
		t.clipMove = t.clipStopVapor = t.clipStoping = t.clipTootBig = l.Clip;
		return l;
	}

	/// <summary>A semaphore at x = 0 of a level whose rent (25) falls due 1 s after the click-to-start.</summary>
	static JobSimaphore Semaphore(LevelScene l, bool repair)
	{
		(l.Balance.isRent, l.Balance.SimaphoreRepair, l.Balance.rentOfLevelOnRailroad1, l.BalanceGame._rentTimeLine) = (true, repair, 25, 1f);
		// The semaphore stands beside the track at x = 0. Its stopper starts inactive, the repair
		// job takes 1 s, and both jobs loop.
		return l.AddJob<JobSimaphore>(new Vector3(0, 0, 2), 0, j =>
		{
			(j.stopper, j.plask, j.colorRad, j.colorGreen) = (Stopper(0, 0, false), Filter(j.transform), Filter(j.transform), Filter(j.transform));
			(j.meshRepair, j.meshNormal, j.icoAttention) = (new Mesh(), new Mesh(), Ico(j.transform));
			(j.balanceRepair = j.gameObject.AddComponent<BalanceJob>()).timeForJob = 1f;
			(j.stopper.simaphore, j.balance.loopJob, j.clipHitUpdate, j.clipEndUpdate) = (true, true, l.Clip, l.Clip);
		});
	}

	[Fact]
	public void TheRentSendsTheTrainAfterItsTimeAndCountsAgainAfterTheRun()
	{
		LevelScene l = Level();
		Train t = l.Train;
		l.Balance.isRent = true;
		(l.BalanceGame._rentTimeLine, l.BalanceGame._rentMinRndTimeToMove, l.BalanceGame._rentMaxRndTimeToMove) = (5.5f, 0.5f, 0.5f);
		AudioClip toot = l.Rent.clipTootBig = new AudioClip();
		Renderer loco = t.trTrain.GetComponent<Renderer>();
		l.TakeClickToStart();
		// A random wait of 0.5 s, then 5.5 s of counting; the toot comes 5 s before the train.
		Host.Run(1.1f);
		// The toot is due 5 s before the train, so at 0.5 + 5.5 - 5 = 1 s. By 1.1 s it must be the
		// last one-shot played.
		Assert.Same(toot, Object.FindObjectOfType<Sound>().GetComponent<AudioSource>().LastOneShot);
		// Departure is due at 0.5 + 5.5 = 6 s, so there is no movement up to 5.8 s, and movement
		// must start by 6.1 s.
		Assert.False(Host.RunUntil(Moving, 4.7f));
		Assert.True(Host.RunUntil(Moving, 0.3f));
		// The loco is still hidden at departure and becomes visible within the next 0.6 s.
		Assert.False(loco.enabled);
		Host.Run(0.6f);
		Assert.True(loco.enabled);
		Host.Run(0.5f);
		// About 1.1 s into the run, the leading loco must be ahead of wagon 0, which is ahead of
		// wagon 1, and all must be past the start at x = -8.
		float x = Mathf.Max(t.trTrain.position.x, t.trTrain2.position.x);
		Assert.True(x > t.vagons[0].position.x && t.vagons[0].position.x > t.vagons[1].position.x && t.vagons[1].position.x > -8f);

		// The 2 s run ends within this window. The next departure again takes 0.5 + 5.5 = 6 s,
		// which is checked by the pair of waits that follows.
		Assert.True(Host.RunUntil(() => !Moving(), 2f));
		Assert.False(loco.enabled);
		Assert.False(Host.RunUntil(Moving, 5.9f));
		Assert.True(Host.RunUntil(Moving, 0.3f));

		// Once the level is finished the count stays where it is.
		l.Rent.FinishedLevel();
		// The rate is read once the level is finished; it must not change through the end of this
		// run and 2 s after it.
		float rate = ControllerRent.GetRate;
		Assert.True(Host.RunUntil(() => !Moving(), 3f));
		Host.Run(2f);
		Assert.Equal(rate, ControllerRent.GetRate);
	}

	[Fact]
	public void AnArmedSemaphoreHoldsTheTrainUntilAWorkerOpensItAndTheRentIsPaid()
	{
		LevelScene l = Level();
		JobSimaphore sem = Semaphore(l, false);
		Renderer red = sem.colorRad.GetComponent<Renderer>(), green = sem.colorGreen.GetComponent<Renderer>();
		l.TakeClickToStart();
		Localization.LoadLanguage(SystemLanguage.German);
		// The point is clicked before the train arrives, so the cloud shows the arrival line in
		// the newly loaded German.
		l.Point(sem.transform.position); // the train is not there yet
		Assert.Equal("Ankunft", l.Cloud.lineProgress.text.text);
		// Moving at speed 0 means the train has reached the semaphore's stopper and is held there.
		Assert.True(Host.RunUntil(() => Moving() && Speed == 0f, 4f));
		Assert.True(sem.stopper.activate && red.enabled && !green.enabled && sem.icoAttention.Play);

		l.Click(sem);
		Assert.True(LevelScene.RunUntil(sem, JobStatus.Worker));
		Assert.True(green.enabled && !red.enabled && !sem.stopper.activate && !sem.icoAttention.Play);
		Host.Run(0.3f);
		Assert.True(Speed > 0f);
		// Opening the semaphore releases the train but pays nothing yet. The rent of 25 is only
		// paid once the job returns to Waiting.
		Assert.Equal(0, Cash);
		Assert.True(LevelScene.RunUntil(sem, JobStatus.Waiting));
		Assert.Equal(25, Cash);
		Assert.True(Host.RunUntil(() => !Moving(), 3f));
		Host.Frame();
		// After the run ends, one frame later both lights are hidden.
		Assert.False(red.enabled || green.enabled);
	}

	[Fact]
	public void ABrokenSemaphorePausesTheRentUntilRepairedThenTheTrainLeavesTwoSecondsLater()
	{
		LevelScene l = Level();
		JobSimaphore sem = Semaphore(l, true);
		l.TakeClickToStart();
		// While SimaphoreRepair is set, the repair mesh is shown.
		Assert.Same(sem.meshRepair, sem.plask.sharedMesh);
		Host.Run(2f);
		// Rent falls due at 1 s, but a broken semaphore keeps the train from leaving even after 2
		// s.
		Assert.False(Moving());
		l.Click(sem);
		Assert.True(LevelScene.RunUntil(sem, JobStatus.Waiting));
		Assert.False(l.Balance.SimaphoreRepair);
		Assert.Same(sem.meshNormal, sem.plask.sharedMesh);
		Assert.Equal(0, Cash);
		// Departure comes between 1.9 and 2.1 s after the repair finishes.
		Assert.False(Host.RunUntil(Moving, 1.9f));
		Assert.True(Host.RunUntil(Moving, 0.2f));
	}

	[Fact]
	public void AStationRepairedInStagesIsPaidByTheTrainAndAWaterTowerHoldsItUntilServed()
	{
		LevelScene l = Level();
		JobStation station = l.AddJob<JobStation>(new Vector3(-4, 0, 1.5f), 0, j =>
		{
			(j.stoper, j.repairPlask, j.clipEndStadia, j.clipCoins) = (Stopper(-4, 1f, false), new[] { Rend(j.transform), Rend(j.transform) }, l.Clip, l.Clip);
			j.repairPlask[0].enabled = j.repairPlask[1].enabled = false;
			(j.balanceStation = j.gameObject.AddComponent<BalanceJob>()).barterCount = new[] { 7 };
		});
		JobWatertower tower = l.AddJob<JobWatertower>(new Vector3(2, 0, 1.5f), 0, j =>
		{
			(j.stopper, j.repair, j.plask, j.icoNoWater, j.clipCoins, j.clipRepairEnd) = (Stopper(2, 0f, false), true, Filter(j.transform), Rend(j.transform), l.Clip, l.Clip);
			j.balanceRepair = j.gameObject.AddComponent<BalanceJob>();
			(j.balanceRepair.timeForJob, j.balanceRepair.loopJob, j.balance.loopJob, j.balance.barterCount) = (1f, true, true, new[] { 5 });
		});
		l.TakeClickToStart();
		l.Click(station);
		l.Click(tower);
		// The station is repaired in two clicks: the first stage ends in Waiting, and the second
		// reaches JobEnd.
		Assert.True(LevelScene.RunUntil(station, JobStatus.Waiting));
		l.Click(station);
		Assert.True(LevelScene.RunUntil(station, JobStatus.JobEnd, 15f));
		Assert.True(Host.RunUntil(() => !tower.repair, 10f));
		// After the repair, only stage 1 of the repair plates is shown, and both stoppers are
		// armed for the coming run.
		Assert.True(station.stoper.activate && tower.stopper.activate && station.repairPlask[1].enabled && !station.repairPlask[0].enabled);

		l.Train.noSimaphoreGo = true;
		// Passing the station pays its barter count of 7.
		Assert.True(Host.RunUntil(() => Cash == 7, 2f));
		Assert.True(Host.RunUntil(() => tower.stopper.IsTrain && Speed == 0f, 2f));
		bool ico = tower.icoNoWater.enabled;
		// While the train waits at the tower, the no-water icon must change state within 1.05 s.
		Host.Run(1.05f);
		Assert.NotEqual(ico, tower.icoNoWater.enabled);
		l.Click(tower);
		Assert.True(LevelScene.RunUntil(tower, JobStatus.Worker));
		Host.Run(0.3f);
		Assert.True(Speed > 0f);
		Assert.True(LevelScene.RunUntil(tower, JobStatus.Waiting));
		// The total is 7 from the station plus 5 from the tower. It must stay at 12 until the run
		// ends.
		Assert.Equal(12, Cash);
		Assert.True(Host.RunUntil(() => !Moving(), 3f));
		Assert.Equal(12, Cash);
		// The tower loops, so its stopper is armed again after serving.
		Assert.True(tower.stopper.activate);
	}

	[Fact]
	public void AWaterStopOpensForATrainAndTheGoodsBasePaysForItsGoodsWhenTheTrainPasses()
	{
		LevelScene l = Level();
		l.AddJob<JobGoodsBase>(new Vector3(-4, 0, 1.5f), 0, j =>
			(j.stopper, j.plask, j.cash, j.soundTrain, j.soundTrain2) = (Stopper(-4, 1f, false), Filter(j.transform), 3, l.Clip, l.Clip));
		JobGoods goods = l.AddJob<JobGoods>(new Vector3(-2, 0, -2), 0, j => j.typeJob = Jobs.Goods);
		JobWaterTrainStop water = l.AddJob<JobWaterTrainStop>(new Vector3(2, 0, 1.5f), 0, j =>
			(j.stopper, j.soundWorking, j.icoNoWater) = (Stopper(2, 0f), new[] { l.Clip }, Ico(j.transform)));
		l.TakeClickToStart();
		// The water stop has nothing to do before a train comes.
		Assert.Equal(JobStatus.JobEnd, water.Status);
		l.Click(goods);
		Assert.True(Host.RunUntil(() => JobGoodsBase.GetgoodsCount == 1, 10f));
		l.Train.noSimaphoreGo = true;
		// When the train passes the goods base it pays that base's cash of 3 and moves the one
		// good from the count to the sent count.
		Assert.True(Host.RunUntil(() => Cash == 3, 3f));
		Assert.Equal((0, 1), (JobGoodsBase.GetgoodsCount, JobGoodsBase.GetGoodsSend));
		// The water stop turns to Waiting when the train reaches it, and then holds the train at
		// speed 0 with its icon playing.
		Assert.True(LevelScene.RunUntil(water, JobStatus.Waiting, 3f));
		Assert.True(Host.RunUntil(() => Speed == 0f, 1f) && water.icoNoWater.Play);
		l.Click(water);
		Assert.True(LevelScene.RunUntil(water, JobStatus.JobEnd));
		// Serving the water stop disarms its stopper and stops the icon.
		Assert.False(water.stopper.activate || water.icoNoWater.Play);
		Host.Run(0.3f);
		Assert.True(Speed > 0f);
	}

	[Fact]
	public void TheTrolleyIsLoadedInItsRunsAndLeavesOnceTheTrainsRunIsOver()
	{
		// The starting cash of 2 and stone of 4 pay exactly for two runs at 1 cash and 2 stone
		// each.
		LevelScene l = Level((Goods.Cash, 2), (Goods.Stone, 4));
		Trolley tr = Add<Trolley>();
		Transform r = tr.transform;
		(tr.trDirection, tr.vagonsDirection, tr.trTrain, tr.vagons, tr.smokeBlack) = (Guide(r, -3, 6), Guide(r, -3, 6), Part(r), Part(r, "Take 001"), Smoke(r));
		(tr.startPositionTrolley, tr.icoIsTrain, tr.clipTootSmall) = (0.5f, Ico(r), l.Clip);
		// The trolley's route clip lasts 2 s. Its guides run from x = -6 to 6 on z = -3.
		tr.clipDirections = new[] { new AnimationClip { length = 2f } };
		// There are ten cargo boxes; each finished run shows five more of them.
		tr.cargoBoxes = Enumerable.Range(0, 10).Select(i => Rend(r)).ToArray();
		tr.gameObject.SetActive(true);
		JobTrolley job = l.AddJob<JobTrolley>(new Vector3(0, 0, -1), 0, j =>
		{
			// The price of each run; its second count is the number of runs.
			(j.balance.payGoods, j.balance.payCount) = (new[] { Goods.Cash, Goods.Stone }, new[] { 1, 2 });
			j.guiTimer = Part(j.transform).gameObject.AddComponent<GUITimerWork>();
			(j.guiTimer.renders, j.guiTimer.line) = (new[] { j.guiTimer.GetComponent<Renderer>() }, Part(j.guiTimer.transform));
		});
		l.TakeClickToStart();
		AnimationState route = tr.trDirection.GetComponent<Animation>()["Direction0"];
		for (int run = 1; run <= 2; run++)
		{
			l.Click(job);
			Assert.True(LevelScene.RunUntil(job, JobStatus.None));
			if (run == 2) l.Train.noSimaphoreGo = true;
			Host.Run(1f);
			// One second into a run, the timer is shown with its line scaled above 0.2, and the
			// job has not finished yet.
			Assert.True(job.guiTimer.renders[0].enabled && job.guiTimer.line.localScale.x > 0.2f && job.Status == JobStatus.None);
			Assert.True(Host.RunUntil(() => job.Status != JobStatus.None, 1.1f));
			Assert.Equal(run * 5, tr.cargoBoxes.Count(b => b.enabled));
		}
		Assert.Equal(JobStatus.JobEnd, job.Status);
		Assert.Equal(0, Cash + Bank.GetValue(Goods.Stone));
		// After the two runs, the trolley waits at route time 0.5 with speed 0 and its train icon
		// playing while the train's run is still going.
		Assert.True(tr.icoIsTrain.Play && route.speed == 0f && route.time == 0.5f);

		Assert.True(Host.RunUntil(() => !Moving(), 1f));
		Host.Frame();
		Assert.False(tr.icoIsTrain.Play);
		// Once the train has stopped, the icon goes off and the trolley's route resumes at its own
		// speedTrain. Its loco is then hidden within 1.5 s.
		Assert.Equal(tr.speedTrain, route.speed);
		Assert.True(Host.RunUntil(() => !tr.trTrain.GetComponent<Renderer>().enabled, 1.5f));
	}

	[Fact]
	public void TheMenuTrainRunsItsRouteOnceWithWagonsTrailing()
	{
		TrainMenu m = Add<TrainMenu>();
		(m.trDirection, m.vagonsDirection, m.trTrain, m.trTrain2, m.trTrain1Coal, m.trTrain2Coal, m.vagonsRnd,
			m.smokeBlack, m.smokeWhite, m.smokeBlack2, m.smokeWhite2) = Parts(m.transform, 0);
		(m.vagons, m.loop) = (new[] { m.trTrain1Coal, m.vagonsRnd[0] }, false);
		m.clipDirections = new[] { new AnimationClip { length = 2f } };
		m.gameObject.SetActive(true);

		Host.Run(0.8f);
		// At 0.8 s the menu train is moving with at least one black smoke playing, and its wagons
		// trail the leading loco.
		Assert.True(m.IsMoving() && (m.smokeBlack.isPlaying || m.smokeBlack2.isPlaying));
		float x = Mathf.Max(m.trTrain.position.x, m.trTrain2.position.x);
		Assert.True(x > m.vagons[0].position.x && m.vagons[0].position.x > m.vagons[1].position.x);
		// The route (2 s at speed 1.5) ends, the train is parked and, not looping, it does not start again.
		Assert.True(Host.RunUntil(() => !m.IsMoving(), 1f));
		Host.Run(0.5f);
		Assert.False(m.IsMoving());
		// After the run the loco stays parked at x = -100.
		Assert.Equal(-100f, m.trTrain.position.x);
	}
}
