using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static TestBase;

/// <summary>
/// A small level ("Level3") as its scene holds it, with a camera 10 units above the ground looking
/// down (x right, z up on screen). Build activates every object (Awake runs): fields read in Start
/// (BalanceLevel's, the jobs') may still be set before the first frame.
/// </summary>
public class LevelScene
{
	public Localization Localization;   // the caller's (TestBase.NewLocalization)
	public Camera Camera;               // main camera at (0, 10, 0)
	public Camera GuiCamera;            // "CameraGUI" at (100, 10, 0), holds ControllerInput (MGUI layer)
	public BalanceLevel Balance;        // timer 600 s, officeMaxLevel, start goods
	public BalanceGame BalanceGame;     // Rent's timing
	public BuildingWorkCenter Office;   // at (-3, 0, 0); a loop job, upgrade price 2 Cash then 3, 4...
	public GUIBank GUIBank;             // one element per Goods value
	public CloudPanel Cloud;            // 3 lines of 3 icons, lineInfo, lineProgress
	public GUILevelTimer Timer;         // timer and click-to-start
	public JobController JobController; // routes the pointer to jobs
	public Scores Scores;               // the level score (Scores.GetScores(ScoresType.Level))
	public ControllerRent Rent;         // tagged "Rent"
	public Train Train;                 // tagged "Train", bare (no tracks)
	public UIPanelLoader Panels;        // no panels: set panelsTip and panels to load some
	public UIBlockClick UIBlock;        // a UI panel that blocks job clicks
	public EventSystem EventSystem;     // PointerOverGameObject: the pointer over the UI
	public GameObject DustFx;           // ControllerFx's Dust prefab
	public AudioClip Clip;              // the clip in every sound slot

	readonly List<GameObject> roots = new List<GameObject>();

	/// <summary>The office's workers, in its order (made in the first frame).</summary>
	public Worker[] Workers => UnityEngine.Object.FindObjectsOfType<Worker>();

	/// <summary>GUIBank's element for a good (indexed by the Goods value minus 1).</summary>
	public GUIElementBank Element(Goods g) => GUIBank.listElements[(int)g - 1];

	/// <summary>Builds the level: the profile's multiclick mode, the office's levels, the bank's start goods.</summary>
	public static LevelScene Build(Localization localization, bool multiclick = true, int officeMaxLevel = 1, params (Goods goods, int count)[] startGoods)
	{
		UnityEngine.SceneManagement.SceneManager.SetActiveSceneName("Level3");
		Profile.SetBool(Profile.Keys.GameModeMulticlick, multiclick);
		var l = new LevelScene { Localization = localization, Clip = new AudioClip { name = "clip" } };
		l.Camera = NewCamera("MainCamera", 0);
		l.Camera.gameObject.SetActive(true); // JobController takes Camera.main in its Awake
		l.GuiCamera = NewCamera("CameraGUI", 100);
		l.roots.Add(l.GuiCamera.gameObject);
		l.GuiCamera.gameObject.AddComponent<ControllerInput>();

		l.Balance = l.Root<BalanceLevel>();
		l.Balance.timer = 600f;
		l.Balance.officeMaxLevel = officeMaxLevel;
		l.Balance.startGoods = Array.ConvertAll(startGoods, g => g.goods);
		l.Balance.startCount = Array.ConvertAll(startGoods, g => g.count);
		l.BalanceGame = l.Root<BalanceGame>();
		l.Rent = l.Root<ControllerRent>("Rent");
		l.Rent.balance = l.BalanceGame;
		l.Rent.clipCoins = l.Rent.clipTootBig = l.Clip;
		l.Train = l.Root<Train>("Train");

		l.GUIBank = l.Root<GUIBank>();
		l.GUIBank.listElements = new GUIElementBank[Enum.GetValues(typeof(Goods)).Length - 1];
		for (int i = 0; i < l.GUIBank.listElements.Length; i++)
		{
			GameObject e = Obj("Element" + (i + 1), l.GUIBank.transform, false); // shown by its first value
			e.AddComponent<Animator>();
			(l.GUIBank.listElements[i] = e.AddComponent<GUIElementBank>()).number = Part<Text>(e.transform, "number");
		}
		l.Cloud = l.NewCloud();
		l.Timer = l.Root<GUILevelTimer>();
		(l.Timer.lineGreen, l.Timer.lineRed) = (Part<Image>(l.Timer, "green"), Part<Image>(l.Timer, "red"));
		l.Timer.panel = Obj("panel", l.Timer.transform);
		l.Timer.textTime = Part<Text>(l.Timer, "time");
		l.Scores = l.Root<Scores>();
		(l.Scores.title, l.Scores.num) = (Part<Text>(l.Scores, "title"), Part<Text>(l.Scores, "num"));
		l.JobController = l.Root<JobController>();

		ControllerFx fx = l.Root<ControllerFx>();
		fx.listType = new[] { FxType.Framework, FxType.Dust };
		fx.listPref = new[] { Prefab("Framework"), l.DustFx = Prefab("Dust") };
		l.Root<ControllerSound>().soundBase = new[] { l.Clip };
		FXGoodsAdd goodsFx = Prefab("FXGoodsAdd").AddComponent<FXGoodsAdd>();
		(goodsFx.ico, goodsFx.number) = (Part<Image>(goodsFx, "ico"), Part<Text>(goodsFx, "number"));
		l.Root<ControllerGamePref>().prefFXGoodsAdd = goodsFx.gameObject;
		l.Root<RectTransform>("CanvasLevel");
		ScreenFade fade = l.Root<ScreenFade>();
		fade.uiImage = Part<Image>(fade, "image");
		fade.startFade = true;
		l.Root<TimePause>();
		l.Panels = l.Root<UIPanelLoader>();
		l.UIBlock = l.Root<UIBlockClick>();
		l.EventSystem = l.Root<EventSystem>();
		l.Office = l.NewOffice(officeMaxLevel);
		l.roots.Add(l.Office.gameObject);
		foreach (GameObject go in l.roots) go.SetActive(true);
		return l;
	}

	/// <summary>A job of kind T on the "Job" layer (unit BoxCollider), inMove 0.7 below (-z), JobPointer, icoClick, BalanceJob (1 s, 10 scores, swingaxe, price in Cash); setup sets the kind's fields before Awake.</summary>
	public T AddJob<T>(Vector3 position, int price = 0, Action<T> setup = null) where T : Job
	{
		T job = NewJob(position, price, setup);
		job.gameObject.SetActive(true);
		return job;
	}

	/// <summary>A JobTree: two hidden stumps, model, shadow, sounds, dust; a hit each time the animation passes 0.2 s.</summary>
	public JobTree AddTree(Vector3 position, int price = 0)
	{
		return AddJob<JobTree>(position, price, t =>
		{
			t.typeJob = Jobs.Trees;
			t.stumps = new[] { Renderer<MeshRenderer>("stump1", t, false), Renderer<MeshRenderer>("stump2", t, false) };
			t.plaskTree = (t.plaskTreeRender = Renderer<MeshRenderer>("tree", t, true)).transform;
			t.shadow = (t.shadowRender = Renderer<MeshRenderer>("shadow", t, true)).transform;
			(t.soundHit, t.soundFalling, t.fxDust) = (new[] { Clip }, Clip, DustFx);
			(t.balance.hitLoop, t.balance.hitLoopMaxTimer) = (true, 0.2f);
		});
	}

	/// <summary>Takes the level's click-to-start: runs past its 0.2 s guard, then a click on empty ground.</summary>
	public void TakeClickToStart()
	{
		Host.Run(0.3f);
		Input.SetMousePosition(Vector3.zero);
		Press();
	}

	/// <summary>Moves the mouse over a world point (through Camera.main) and runs a frame.</summary>
	public void Point(Vector3 world)
	{
		Input.SetMousePosition(Camera.main.WorldToScreenPoint(world));
		Host.Frame();
	}

	/// <summary>Clicks a job as the player does: the pointer over it a frame, the button down a frame, up a frame.</summary>
	public void Click(Job job)
	{
		Point(job.transform.position);
		Press();
	}

	/// <summary>Runs frames until the job's status is reached; false if maxSeconds pass first.</summary>
	public static bool RunUntil(Job job, JobStatus status, float maxSeconds = 10f)
	{
		return Host.RunUntil(() => job.Status == status, maxSeconds);
	}

	static void Press()
	{
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouseButton(0, false);
		Host.Frame();
	}

	T NewJob<T>(Vector3 position, int price, Action<T> setup) where T : Job
	{
		GameObject go = Obj(typeof(T).Name, null, false);
		go.transform.position = position;
		go.layer = LayerMask.NameToLayer("Job");
		go.AddComponent<BoxCollider>();
		T job = go.AddComponent<T>();
		job.balance = go.AddComponent<BalanceJob>();
		(job.balance.timeForJob, job.balance.scores, job.balance.animWorking) = (1f, 10, WorkerAnimation.swingaxe);
		job.balance.payGoods = price > 0 ? new[] { Goods.Cash } : new Goods[0];
		job.balance.payCount = price > 0 ? new[] { price } : new int[0];
		(job.inMove = Obj("inMove", go.transform).transform).localPosition = new Vector3(0, 0, -0.7f);
		job.icoClick = Part<MeshRenderer>(job, "icoClick");
		job.jobPointer = Part<JobPointer>(job, "JobPointer");
		job.jobPointer.gameObject.AddComponent<MeshRenderer>();
		job.jobPointer.meshFilter = job.jobPointer.gameObject.AddComponent<MeshFilter>();
		job.jobPointer.green = new Mesh { name = "green" };
		job.jobPointer.meshFilter.sharedMesh = job.jobPointer.red = new Mesh { name = "red" };
		setup?.Invoke(job);
		return job;
	}

	BuildingWorkCenter NewOffice(int maxLevel)
	{
		Worker w = Prefab("Worker").AddComponent<Worker>();
		Animation anim = w.gameObject.AddComponent<Animation>();
		foreach (string name in Enum.GetNames(typeof(WorkerAnimation)))
			anim.AddClip(new AnimationClip { name = name, length = 1f, wrapMode = WrapMode.Loop }, name);
		w.shadow = Renderer<MeshRenderer>("shadow", w, true);
		Renderer<SkinnedMeshRenderer>("body", w, true);
		WorkerThings axe = Part<WorkerThings>(w, "axe");
		axe.keyForShow = WorkerAnimation.swingaxe;
		axe.gameObject.AddComponent<MeshRenderer>().enabled = false;
		axe.gameObject.AddComponent<Animation>().AddClip(new AnimationClip { name = "Take 001", length = 1f, wrapMode = WrapMode.Loop }, "Take 001");
		GUITimerWork timerWork = Prefab("TimerWork").AddComponent<GUITimerWork>();
		timerWork.renders = new Renderer[] { Renderer<MeshRenderer>("bar", timerWork, true) };
		timerWork.line = Obj("line", timerWork.transform).transform;
		w.prefTimerWork = timerWork.gameObject;
		w.prefIcoRender = Prefab("WorkerIco");
		Renderer<MeshRenderer>("ico", w.prefIcoRender.transform, true);
		w.prefTrace = Prefab("Trace");
		w.prefTrace.AddComponent<WorkerTrace>();

		return NewJob<BuildingWorkCenter>(new Vector3(-3, 0, 0), 2, o =>
		{
			o.typeJob = Jobs.Office;
			o.balance.loopJob = true;
			o.prefWorker = w.gameObject;
			o.movePoint = new[] { Obj("home0", o.transform).transform, Obj("home1", o.transform).transform };
			o.movePoint[0].localPosition = new Vector3(0, 0, -1);
			o.movePoint[1].localPosition = new Vector3(0.5f, 0, -1);
			o.workerIcons = new Renderer[4];
			for (int i = 0; i < 4; i++) o.workerIcons[i] = Renderer<MeshRenderer>("workerIcon" + i, o, false);
			o.rendersOffice = new Renderer[Math.Max(maxLevel, 1)];
			for (int i = 0; i < o.rendersOffice.Length; i++) o.rendersOffice[i] = Renderer<MeshRenderer>("office" + i, o, i == 0);
			o.balanceUpdate = new BalanceJob[Math.Max(maxLevel - 1, 0)];
			for (int i = 0; i < o.balanceUpdate.Length; i++)
			{
				BalanceJob b = o.balanceUpdate[i] = o.gameObject.AddComponent<BalanceJob>();
				(b.timeForJob, b.loopJob, b.animWorking) = (1f, true, WorkerAnimation.hammer);
				(b.payGoods, b.payCount) = (new[] { Goods.Cash }, new[] { 3 + i });
			}
			o.clipHitUpdate = o.clipEndUpdate = Clip;
			o.updateArrow = Renderer<MeshRenderer>("updateArrow", o, true);
		});
	}

	CloudPanel NewCloud()
	{
		CloudPanel c = Root<CloudPanel>();
		c.rtCanvas = Part<RectTransform>(c, "Canvas");
		c.rtPanelSize = Part<RectTransform>(c, "panel");
		c.rtPanelSize.sizeDelta = new Vector2(300, 150);
		c.goPanel = c.rtPanelSize.gameObject;
		c.textTitle = Part<Text>(c.rtPanelSize, "title");
		Sprite[] sprites = Array.ConvertAll(new int[Enum.GetValues(typeof(Goods)).Length - 1], i => new Sprite());
		c.lines = new CloudPanelLine[3];
		for (int i = 0; i < 3; i++)
		{
			CloudPanelLine line = c.lines[i] = Part<CloudPanelLine>(c.rtPanelSize, "line" + i);
			line.text = Part<Text>(line, "text");
			line.icons = new[] { Part<Image>(line, "ico0"), Part<Image>(line, "ico1"), Part<Image>(line, "ico2") };
			line.numbers = new[] { Part<Text>(line, "n0"), Part<Text>(line, "n1"), Part<Text>(line, "n2") };
			line.spritesRes = sprites;
		}
		c.lineProgress = Part<CloudPanelProgress>(c.rtPanelSize, "lineProgress");
		(c.lineProgress.text, c.lineProgress.line) = (Part<Text>(c.lineProgress, "text"), Part<Image>(c.lineProgress, "line"));
		CloudPanelInfo info = c.lineInfo = Part<CloudPanelInfo>(c.rtPanelSize, "lineInfo");
		(info.text, info.ico) = (Part<Text>(info, "text"), Part<Image>(info, "ico"));
		(info.sNoPath, info.sNoGoods, info.sSimaphore, info.noWorkers) = (new Sprite(), new Sprite(), new Sprite(), new Sprite());
		c.prefArrowPointer = Prefab("ArrowPointer");
		c.prefArrowPointer.AddComponent<ArrowPointer>();
		return c;
	}

	// A scene root holding T, inactive until Build activates the scene; tagged when a tag is given.
	T Root<T>(string tag = null) where T : Component
	{
		GameObject go = Obj(tag ?? typeof(T).Name, null, false);
		if (tag != null) go.tag = tag;
		roots.Add(go);
		return go.AddComponent<T>();
	}

	static Camera NewCamera(string tag, float x)
	{
		GameObject go = Obj(tag, null, false);
		go.tag = tag;
		go.transform.position = new Vector3(x, 10, 0);
		go.transform.eulerAngles = new Vector3(90, 0, 0);
		return go.AddComponent<Camera>();
	}

	static GameObject Obj(string name, Transform parent, bool active = true)
	{
		GameObject go = new GameObject(name);
		go.SetActive(active);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	static T Renderer<T>(string name, Component parent, bool enabled) where T : Renderer
	{
		T r = Part<T>(parent, name);
		r.enabled = enabled;
		return r;
	}
}
