/*
 * Runs each kind of job in a built level from click to end and checks what it leaves behind:
 * renderers switched, Bank goods and Cash, scores, workers and linked jobs. The Job helper creates
 * a job of type T, puts the level's shared clip and dust prefab into its public fields by
 * reflection, turns on the balance's hit loop, then applies the test's own setup. The small static
 * helpers build the child renderers, points, animations, stoppers and balances those setups need.
 * Each test starts the level with TakeClickToStart before any click and moves time with
 * Host.RunUntil or LevelScene.RunUntil until a status or value is reached, failing if the time
 * limit passes first.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class JobKindTests : TestBase
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own level, which starts
	/// with 20 Cash.
	/// </summary>
	readonly LevelScene level;

	public JobKindTests() { level = LevelScene.Build(NewLocalization(), true, 1, (Goods.Cash, 20)); }

	// A job of kind T as its scene holds it: the level's clip in every sound slot, its dust as every
	// effect prefab, a hit each time the worker's animation passes 0.2 s.
	T Job<T>(float x, float z, int price = 0, Action<T> setup = null) where T : Job => level.AddJob<T>(new Vector3(x, 0, z), price, j =>
	{
		// Only public fields are touched. AudioClip fields get level.Clip, AudioClip arrays get a
		// one-element array of it, GameObject fields get level.DustFx, and every other field is
		// written back with its own value. This runs before setup, so a setup can still override
		// any of them.
		foreach (FieldInfo f in typeof(T).GetFields())
			f.SetValue(j, f.FieldType == typeof(AudioClip) ? level.Clip : f.FieldType == typeof(AudioClip[]) ? new[] { level.Clip }
				: f.FieldType == typeof(GameObject) ? level.DustFx : f.GetValue(j));
		(j.balance.hitLoop, j.balance.hitLoopMaxTimer) = (true, 0.2f);
		// setup may be null; the job then keeps the values set above.
		setup?.Invoke(j);
	});

	static MeshRenderer R(Component parent, bool on = true)
	{
		// Creates a new object whose MeshRenderer is enabled as asked and parented under the given
		// component, so tests can read its enabled state after the job has run.
		MeshRenderer r = new GameObject("r").AddComponent<MeshRenderer>();
		(r.enabled, r.transform.parent) = (on, parent.transform);
		return r;
	}

	static MeshRenderer[] Rs(Component parent, int n, bool on = true) => Enumerable.Range(0, n).Select(i => R(parent, on)).ToArray();

	/// <summary>
	/// Sets local positions (1, 0, -0.7), (2, 0, -0.7) and so on, one per point, so that
	/// neighbouring work points differ.
	/// </summary>
	static Transform[] Points(Component parent, int n) => Rs(parent, n).Select((r, i) => { r.transform.localPosition = new Vector3(i + 1, 0, -0.7f); return r.transform; }).ToArray();

	static Animation Anim(GameObject go, params string[] clips)
	{
		Animation a = go.AddComponent<Animation>();
		// Each clip is named and keyed by the same string and lasts 0.5 s.
		foreach (string c in clips) a.AddClip(new AnimationClip { name = c, length = 0.5f }, c);
		return a;
	}

	static TrainStopper Stopper()
	{
		TrainStopper s = new GameObject("stopper").AddComponent<TrainStopper>();
		// Stoppers start active, and the tests check that a job's end sets activate to false.
		s.activate = true;
		return s;
	}

	static MeshListAnimation Frames(Component parent)
	{
		MeshListAnimation a = R(parent).gameObject.AddComponent<MeshListAnimation>();
		(a.meshFilter, a.listMeshesFrames) = (a.gameObject.AddComponent<MeshFilter>(), new[] { new Mesh() });
		return a;
	}

	static BalanceJob Carry(BalanceJob b, Goods g, int n)
	{
		(b.cargo, b.barterGoods, b.barterCount) = (true, new[] { g }, new[] { n });
		return b;
	}

	// A looping 1 s balance costing 1 Cash, producing every second.
	static BalanceJob Bal(Job j)
	{
		BalanceJob b = j.gameObject.AddComponent<BalanceJob>();
		(b.timeForJob, b.loopJob, b.animWorking, b.timerWorkingFactory) = (1f, true, WorkerAnimation.hammer, 1f);
		(b.payGoods, b.payCount) = (new[] { Goods.Cash }, new[] { 1 });
		return b;
	}

	// As a scene sets a JobRepair: broken and fixed meshes; both balances loop, so it stays orderable.
	static void Repair(JobRepair j, bool repair = true)
	{
		(j.repair, j.plask, j.balanceRepair, j.balance.loopJob, j.balance.timerWorkingFactory) = (repair, j.gameObject.AddComponent<MeshFilter>(), Bal(j), true, 1f);
		(j.meshRepair, j.meshRepairEnd) = (new Mesh { name = "broken" }, new Mesh { name = "fixed" });
	}

	JobMail Mail(params Job[] blockers)
	{
		(level.Balance.countMailBox, level.Balance.timerToShowMailBox) = (1, 1f);
		Add<ControllerJobMail>().gameObject.SetActive(true);
		return Job<JobMail>(0, 2, 0, j =>
		{
			(j.shadow, j.box, j.renderMail, j.jobsBlockMove) = (R(j).transform, R(j).transform, new Renderer[] { R(j) }, blockers);
			(j.animBox, j.typeJob) = (Anim(j.gameObject, "Down", "Loop"), Jobs.Mail);
			Carry(j.balance, Goods.Cash, 2);
			// The mail's own balance carries 2 Cash; its post-office balance carries 7 and does
			// not loop.
			Carry(j.balanceMailToPostOffice = Bal(j), Goods.Cash, 7).loopJob = false;
		});
	}

	/// <summary>
	/// The post office is in its repaired state (repair false) and is blocked by the given jobs.
	/// </summary>
	void PostOffice(params Job[] blockers) => Job<JobPostOffice>(-1, -2, 0, j => { Repair(j, false); j.jobsBlockMove = blockers; });

	[Fact]
	public void AnObstacleIsClearedEndedAndScored()
	{
		// The two stumps start hidden; after the stone ends, exactly one of them is shown.
		JobStone stone = Job<JobStone>(2, 1, 1, j => (j.stumps, j.plaskTreeRender) = (Rs(j, 2, false), R(j)));
		JobOneJobs one = Job<JobOneJobs>(0, 2, 1, j => j.plaskRender = Rs(j, 2));
		JobAnimationBlock block = Job<JobAnimationBlock>(-1, 2, 1, j =>
		{
			(j.balance.timeForJob, j.balance.hitLoopCountToEndJob, j.repairPlask, j.stopper) = (0, 3, Rs(j, 4, false), Stopper());
			j.repairPlask[0].enabled = true;
		});
		JobBankir bankir = Job<JobBankir>(3, 0, 1, j =>
		{
			Anim(j.gameObject, "walking");
			(j.moveUnit, j.moveTo) = (j.gameObject.AddComponent<MoveUnit>(), new Vector3(6, 0, 0));
		});
		JobTree tree = level.AddTree(new Vector3(-1, 0, -2), 1);
		// Six jobs priced 1 plus the tree priced 1, so clicking all seven takes Cash from 20 to
		// 13.
		Job[] all = { stone, one, Job<JobStoneMapBlock>(2, -1, 1), Job<JobBarrier>(0, -2, 1), block, bankir, tree };
		level.TakeClickToStart();
		foreach (Job j in all) level.Click(j);
		Assert.Equal(13, Bank.GetValue(Goods.Cash));
		Assert.True(Host.RunUntil(() => all.All(j => j.Status == JobStatus.JobEnd), 40f));
		Assert.Equal(70, Scores.GetScores(ScoresType.Level));
		Assert.Single(stone.stumps, s => s.enabled);
		Assert.False(stone.plaskTreeRender.enabled || one.plaskRender.Any(r => r.enabled) || stone.GetComponent<Collider>().enabled || one.GetComponent<Collider>().enabled);
		Assert.Equal(new[] { false, false, false, true }, block.repairPlask.Select(r => r.enabled));
		Assert.False(block.stopper.activate);
		Assert.True(tree.plaskTree.eulerAngles.y > 5f); // fell over
		Assert.Contains(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == "Dust(Clone)"); // raised by the hits
		Assert.True(bankir.transform.position.x > 4f); // walks off
		Assert.True(Host.RunUntil(() => bankir == null, 6f));
	}

	[Fact]
	public void AWallIsRepairedStageByStageUntilItEnds()
	{
		JobWall wall = Job<JobWall>(2, 1, 1, j => (j.repairPlask, j.repairPlask2, j.plaskRepaer, j.pointsInMove, j.pointRotateIn, j.pointsFxIn)
			= (Rs(j, 3), Rs(j, 3, false), R(j), Points(j, 3), new float[3], Points(j, 3)));
		JobWallLine line = Job<JobWallLine>(2, -2, 1, j => (j.repairPlask, j.plaskRepaer, j.pointsInMove, j.pointRotateIn, j.pointsFxIn)
			= (Rs(j, 2), R(j), Points(j, 2), new float[2], Points(j, 2)));
		JobRiverWall river = Job<JobRiverWall>(0, 2, 1, j => j.repairPlask = Rs(j, 2));
		JobCollectionRepair coll = Job<JobCollectionRepair>(0, -2, 1, j => (j.repairPlask, j.repairPlaskShowNext, j.stoper) = (Rs(j, 2, false), R(j, false), Stopper()));
		JobRailroad rail = Job<JobRailroad>(-1, 2, 1, j => (j.badPlask, j.stopper) = (R(j), Stopper()));
		JobRailroadFireGo fire = Job<JobRailroadFireGo>(-1, -2, 1, j => (j.fireFx, j.renderWood, j.stopper) = (R(j).gameObject.AddComponent<ParticleSystem>(), R(j), Stopper()));
		level.TakeClickToStart();
		foreach (Job j in new Job[] { wall, line, river, coll })
		{
			// GetStadiaOrder counts the stages left. Each click runs one stage, which returns the
			// job to Waiting, and the last stage ends it.
			for (int left = j.GetStadiaOrder; left > 0; left--)
			{
				Assert.Equal(left, j.GetStadiaOrder);
				Vector3 point = j.GetPointForMove();
				level.Click(j);
				Assert.True(LevelScene.RunUntil(j, left > 1 ? JobStatus.Waiting : JobStatus.JobEnd));
				if (left > 1 && (j == wall || j == line)) Assert.NotEqual(point, j.GetPointForMove()); // the work point moves along
			}
			Assert.Equal(0, j.GetStadiaOrder);
		}
		Assert.False(wall.plaskRepaer.enabled || wall.repairPlask.Concat(wall.repairPlask2).Any(r => r.enabled));
		Assert.False(line.plaskRepaer.enabled || line.repairPlask.Any(r => r.enabled));
		Assert.Equal(new[] { false, true }, river.repairPlask.Select(r => r.enabled));
		Assert.Equal(new[] { false, true, true }, coll.repairPlask.Append(coll.repairPlaskShowNext).Select(r => r.enabled));
		level.Click(rail);
		level.Click(fire);
		// Both the railroad and the fire job are ordered; once the fire job has ended within 20 s,
		// the railroad must also be ended, every stopper released and the fire playing.
		Assert.True(LevelScene.RunUntil(fire, JobStatus.JobEnd, 20f));
		Assert.Equal(JobStatus.JobEnd, rail.Status);
		Assert.False(rail.badPlask.enabled || fire.renderWood.enabled || coll.stoper.activate || rail.stopper.activate || fire.stopper.activate);
		Assert.True(fire.fireFx.isPlaying);
	}

	[Fact]
	public void ARepairedFactoryProducesCargoForTheBankAndIsUpgraded()
	{
		level.Balance.MaxLevelSawmill = 2;
		// Two cargo boxes at x 1 and 2, each carrying 5 Wood.
		JobCargo[] cargo = Enumerable.Range(1, 2).Select(x => Job<JobCargo>(x, -2, 0, j =>
		{
			(j.shadow, j.box, j.renderMail, j.animBox) = (R(j).transform, R(j).transform, new Renderer[] { R(j) }, Anim(j.gameObject, "Down", "Loop"));
			Carry(j.balance, Goods.Wood, 5);
		})).ToArray();
		JobFactory factory = Job<JobFactory>(2, 1, 2, j =>
		{
			j.typeJob = Jobs.Sawmill;
			Repair(j);
			(j.factoryWorkEnd, j.factoryUpdPlask, j.updateArrow, j.cargo, j.balanceUpdate) = (Rs(j, 2, false), Rs(j, 2), R(j), cargo, new[] { Bal(j) });
			j.fxSmoke = Rs(j, 2).Select(r => r.gameObject.AddComponent<ParticleSystem>()).ToArray();
			(j.jobBuildingAnimation = R(j).gameObject.AddComponent<JobBuildingAnimation>()).listAnimation = new[] { Frames(j), Frames(j) };
		});
		level.TakeClickToStart();
		Assert.Equal("broken", factory.plask.sharedMesh.name);
		level.Click(factory);
		Assert.Equal(19, Bank.GetValue(Goods.Cash)); // the repair's price
		// The repair swaps the plask mesh from broken to fixed and starts the smoke and the
		// building animation.
		Assert.True(Host.RunUntil(() => !factory.repair, 10f));
		Assert.Equal("fixed", factory.plask.sharedMesh.name);
		Assert.True(factory.fxSmoke[0].isPlaying && factory.jobBuildingAnimation.listAnimation[0].play);
		level.Point(factory.transform.position);
		// Pointing at the working factory shows "Processing." in the cloud while the factory stays
		// Waiting.
		Assert.Equal("Processing.", level.Cloud.lineProgress.text.text);
		Assert.Equal(JobStatus.Waiting, factory.Status);
		Assert.True(LevelScene.RunUntil(cargo[0], JobStatus.Waiting, 1.1f)); // after timerWorkingFactory
		// When cargo[0] comes up, the smoke stops, the first finished renderer and the upgrade
		// arrow show, and cargo[1] stays ended.
		Assert.False(factory.fxSmoke[0].isPlaying);
		Assert.True(factory.factoryWorkEnd[0].enabled && factory.updateArrow.enabled);
		Assert.Equal(JobStatus.JobEnd, cargo[1].Status);
		level.Click(cargo[0]);
		level.Click(factory);
		Assert.Equal(17, Bank.GetValue(Goods.Cash));
		Assert.True(LevelScene.RunUntil(factory, JobStatus.JobEnd, 10f));
		Assert.Equal(1, factory.GetLevel);
		Assert.Equal(new[] { false, true }, factory.factoryUpdPlask.Select(r => r.enabled));
		// These 5 Wood come from cargo[0]'s cargo.
		Assert.Equal(5, Bank.GetValue(Goods.Wood));
		Assert.True(Host.RunUntil(() => cargo.All(c => c.Status == JobStatus.Waiting), 2f)); // level 1 brings up both boxes
		Assert.True(factory.factoryWorkEnd[1].enabled);
	}

	[Fact]
	public void ARepairedWellLoopsBackToWaitingAndOnlyTheChosenWellHasWater()
	{
		JobWaterPump pump = Job<JobWaterPump>(2, 1, 0, j =>
		{
			Repair(j);
			(j.balance.barterCount, j.meshListAnim, j.renderVint) = (new[] { 3 }, Frames(j), R(j));
		});
		JobWell[] wells = Enumerable.Range(0, 2).Select(i => Job<JobWell>(-1, 2 - 3 * i, 0, j =>
		{
			Repair(j);
			Carry(j.balance, Goods.Water, 2);
			(j.notWaterPastRepaer, j.icoNoWater) = (true, R(j, false));
		})).ToArray();
		JobWellControllerRnd rnd = Add<JobWellControllerRnd>();
		(rnd.count, rnd.jobs, rnd.missionBlock) = (1, wells.ToList<Job>(), new GameObject("block").AddComponent<BalanceMissionBlock>());
		rnd.gameObject.SetActive(true);
		JobWell wet = (JobWell)rnd.missionBlock.jobs.Single(), dry = wells.Single(w => w != wet);
		int ended = 0;
		// Counts the wet well's end events; the trips below must not add any.
		wet.eventEndJob += j => ended++;
		level.TakeClickToStart();
		level.Click(pump);
		foreach (JobWell w in wells) level.Click(w);
		Assert.True(Host.RunUntil(() => !pump.repair, 10f));
		Assert.True(pump.renderVint.enabled && pump.meshListAnim.play);
		// No water arrives in the first 0.9 s of the 1 s timer, then 3 Water arrive within the
		// next 0.2 s.
		Assert.False(Host.RunUntil(() => Bank.GetValue(Goods.Water) > 0, 0.9f)); // every timerWorkingFactory
		Assert.True(Host.RunUntil(() => Bank.GetValue(Goods.Water) == 3, 0.2f));
		Assert.True(Host.RunUntil(() => !wet.repair && !dry.repair, 10f));
		Assert.Equal(new[] { JobStatus.JobEnd, JobStatus.Waiting }, new[] { dry.Status, wet.Status });
		Assert.True(dry.icoNoWater.enabled && !wet.icoNoWater.enabled);
		// Its work loops: each order brings water and the well waits for the next (the pump stopped).
		pump.enabled = false;
		Worker worker = level.Workers[0];
		for (int trip = 0; trip < 2; trip++)
		{
			int water = Bank.GetValue(Goods.Water);
			level.Click(wet);
			Assert.True(LevelScene.RunUntil(wet, JobStatus.Worker));
			Assert.True(LevelScene.RunUntil(wet, JobStatus.Waiting));
			// The worker has to finish carrying home before the Bank holds the 2 Water delivered.
			Assert.True(Host.RunUntil(() => !worker.IsJob, 5f));
			Assert.Equal(water + 2, Bank.GetValue(Goods.Water));
		}
		Assert.Equal(1, ended); // only the repair's end
		Assert.Equal(20, Scores.GetScores(ScoresType.Level));
	}

	[Fact]
	public void GoodsReachTheGoodsBaseAndMailAWorkingPostOffice()
	{
		TrainStopper stopper = Stopper();
		// The goods base is in its repaired state and holds the stopper that the train contact
		// below triggers.
		Job<JobGoodsBase>(-1, 2, 0, j => { Repair(j, false); (j.typeJob, j.stopper) = (Jobs.GoodsBase, stopper); });
		void Box(JobGoods j)
		{
			(j.typeJob, j.renderElements, j.animToGoodsBase) = (Jobs.Goods, new Renderer[] { R(j) }, WorkerAnimation.tachka_goods_big_box);
			// Each box carries 1 Wood to the goods base.
			Carry(j.balance, Goods.Wood, 1);
		}
		JobGoods goods = Job<JobGoods>(2, 1, 0, Box);
		JobGoodsRestoring restoring = Job<JobGoodsRestoring>(2, -1, 0, Box);
		JobGoodsTomato tomato = Job<JobGoodsTomato>(2, -3, 0, j => { Box(j); j.custs = Rs(j, 3, false); });
		PostOffice();
		JobMail mail = Mail();
		level.TakeClickToStart();
		foreach (Job j in new Job[] { goods, restoring, tomato }) level.Click(j);
		// All three boxes reach the base: GetgoodsCount is 3 and the Bank holds 3 Wood.
		Assert.True(Host.RunUntil(() => JobGoodsBase.GetgoodsCount == 3, 30f));
		Assert.Equal(3, Bank.GetValue(Goods.Wood));
		Assert.False(goods.renderElements[0].enabled);
		Assert.Equal(JobStatus.JobEnd, goods.Status);
		// After delivering, the restoring and tomato boxes return to Waiting, while the plain box
		// has ended.
		Assert.True(LevelScene.RunUntil(restoring, JobStatus.Waiting, 2f));
		Assert.True(LevelScene.RunUntil(tomato, JobStatus.Waiting, 3f));
		Assert.True(tomato.custs[2].enabled);
		stopper.TraunContactOn(); // a train at the base takes what was brought
		Host.Frame();
		// The train contact sends the 3 goods and brings the mail up.
		Assert.Equal(3, JobGoodsBase.GetGoodsSend);
		Assert.Equal(JobStatus.Waiting, mail.Status); // shown on the controller's timer
		Assert.True(mail.renderMail[0].enabled);
		level.Click(mail);
		Assert.Equal(19, Bank.GetValue(Goods.Cash)); // the post office's price
		Assert.True(LevelScene.RunUntil(mail, JobStatus.JobEnd));
		Assert.False(mail.renderMail[0].enabled);
		// 19 plus the 7 Cash of balanceMailToPostOffice makes 26.
		Assert.True(Host.RunUntil(() => Bank.GetValue(Goods.Cash) == 26, 10f));
		Assert.True(LevelScene.RunUntil(mail, JobStatus.Waiting, 3f)); // back in the controller's pool
	}

	[Fact]
	public void BlockedMailWaitsForItsBlockerAndABlockedPostOfficeTakesNoMail()
	{
		// The barrier is priced 0 by default, so Cash stays at 20 until the mail pays.
		JobBarrier barrier = Job<JobBarrier>(2, 1);
		PostOffice(Job<JobBarrier>(2, -1));
		// The mail is blocked by barrier, and the post office by a second barrier.
		JobMail mail = Mail(barrier);
		level.TakeClickToStart();
		Host.Run(3f);
		Assert.Equal(JobStatus.JobEnd, mail.Status); // not shown
		level.Click(barrier);
		Assert.True(LevelScene.RunUntil(barrier, JobStatus.JobEnd));
		Assert.True(LevelScene.RunUntil(mail, JobStatus.Waiting, 2f));
		level.Click(mail);
		Assert.True(LevelScene.RunUntil(mail, JobStatus.JobEnd));
		Worker worker = level.Workers[0];
		Assert.True(Host.RunUntil(() => !worker.IsJob, 5f));
		Assert.Equal(22, Bank.GetValue(Goods.Cash)); // the mail's own pay, carried home
		// The mail keeps a separate balance for the post-office trip; its 7 Cash were not paid
		// here, since Cash rose only by the mail's own 2.
		Assert.NotSame(mail.balanceMailToPostOffice, mail.balance);
	}
}
