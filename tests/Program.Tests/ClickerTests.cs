/*
 * Drives the Clicker scene through the headless host. Build() wires twenty factories, twenty
 * worker buttons, the trains, the loan panel, help, menu and save components under one inactive
 * root, and activates that root last so every component starts with its references set. Money and
 * goods are statics on ClickerController that all of these share and that carry over between
 * builds. CControllerSave writes them to the ClickerControl profile line, money first and goods
 * second. Saves come at most once every 3 s, except the save made on leaving the scene, so tests
 * that leave check which value reached the profile.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ClickerTests : TestBase
{
	/// <summary>
	/// Handles on the built scene's parts that the tests click and read; fac[i] and wk[i] are the
	/// i-th factory and worker buttons.
	/// </summary>
	sealed class Clicker
	{
		public ClickerController cc;
		public CButton[] fac = new CButton[20];
		public CButtonWorker[] wk = new CButtonWorker[20];
		public CBlockMoney credit;
		public CControllerTrain trains;
		public CPanelController tabs;
		public UIButtonsInGame ui;
		public Text[] info;
	}

	// The Clicker scene: CControllerSave reads 20 factories and 20 worker buttons; factories alternate
	// between two roads; the tutorial is one element that ends after 1 s.
	static Clicker Build()
	{
		SceneManager.SetActiveSceneName(Scenes.NameClicker);
		NewLocalization();
		Clicker k = new Clicker();
		Transform s = Inactive("Clicker").transform;
		Camera cam = Part<Camera>(s);
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 10, -20);
		Transform canvas = Part<Transform>(s, "CanvasFX");
		canvas.tag = "CanvasFX";
		s.gameObject.AddComponent<TimePause>();
		ScreenFade fade = Part<ScreenFade>(s);
		fade.uiImage = Part<Image>(fade.transform);

		k.cc = Part<ClickerController>(s);
		k.cc.numMoney = NewText("Money", k.cc.transform);
		k.cc.numGoods = NewText("Goods", k.cc.transform);
		k.cc.sClick = new AudioClip();
		k.cc.cBase = Part<CBase>(s);
		// Two base meshes; after a click the base shows one of them.
		k.cc.cBase.meshes = new[] { new Mesh(), new Mesh() };
		k.cc.cBase.mf = k.cc.cBase.gameObject.AddComponent<MeshFilter>();
		CClickText label = Prefab<CClickText>();
		label.gameObject.AddComponent<RectTransform>();
		label.txt = label.gameObject.AddComponent<Text>();
		CNumFxController nums = Part<CNumFxController>(s);
		nums.prefClickText = label.gameObject;
		nums.parCanvas = canvas.gameObject;
		CInfoPanel info = Part<CInfoPanel>(s);
		// Five info texts the tests read: 2 shows a factory's current goods, 4 its next level's
		// goods, and 0 ends with the hired worker count in brackets.
		info.text = k.info = Parts<Text>(5, info.transform);
		info.ico = Parts<Image>(5, info.transform);

		CTrain train = Prefab<CTrain>();
		train.trDirection = Part<Animation>(train.transform, "Direction").transform;
		train.trTrain = Part<Transform>(train.transform, "Loco");
		// One 3 s clip per road; factory i uses road i % 2.
		train.clipRoads = new[] { new AnimationClip { length = 3f }, new AnimationClip { length = 3f } };
		CTrainPanel panel = Prefab<CTrainPanel>();
		panel.txt = NewText("Num", panel.transform);
		train.prefTrainPanel = panel.gameObject;
		k.trains = Part<CControllerTrain>(s);
		k.trains.prefTrain = train.gameObject;

		k.tabs = Part<CPanelController>(s);
		k.tabs.panelBuilds = Part<Transform>(s, "Builds").gameObject;
		k.tabs.panelWorker = Part<Transform>(s, "Workers").gameObject;
		k.tabs.buttonBuild = Part<Button>(s);
		k.tabs.buttonWorker = Part<Button>(s);
		k.tabs.txtBuild = NewText("Builds", s);
		k.tabs.txtWorker = NewText("Workers", s);
		GameObject fx = Prefab("FxUpdate");
		for (int i = 0; i < 20; i++)
		{
			CBuild b = Part<CBuild>(s, "Factory" + i);
			b.transform.position = new Vector3(5 * i + 5, 0, 10);
			b.roadID = i % 2;
			b.fxUpdate = fx;
			b.meshBuild = b.gameObject.AddComponent<MeshRenderer>();
			JobPointer p = Part<JobPointer>(b.transform);
			p.gameObject.AddComponent<MeshRenderer>();
			p.meshFilter = p.gameObject.AddComponent<MeshFilter>();
			CButton c = k.fac[i] = Part<CButton>(k.tabs.panelBuilds.transform);
			c.gameObject.AddComponent<CInfoElement>();
			// Factory i first costs 50·(i+1) and yields 5·(i+1) goods; each level bought doubles
			// both, so factory 0 goes from a cost of 50 to 100 and from 5 goods to 10.
			c.balanceCost = 50 * (i + 1);
			c.balanceGoods = 5 * (i + 1);
			c.build = b;
			c.button = c.gameObject.AddComponent<Button>();
			c.imageBuild = Part<Image>(c.transform);
			c.numLevel = NewText("Level", c.transform);
			c.panMoney = Part<Transform>(c.transform, "PanMoney").gameObject;
			c.numMoney = NewText("Cost", c.panMoney.transform);

			CButtonWorker w = k.wk[i] = Part<CButtonWorker>(k.tabs.panelWorker.transform);
			w.gameObject.AddComponent<CInfoElement>();
			// Worker i costs 100·(i+1), works a 30 s shift and trades i+1 goods every 2 s.
			w.cost = 100 * (i + 1);
			w.timeWork = 30;
			w.goodsAdd = i + 1;
			w.timeToAddGoods = 2;
			w.blockWorkers = Part<CBlockPanelWorkers>(w.transform);
			w.blockWorkers.num = NewText("Num", w.blockWorkers.transform);
			w.blockWorkers.timer = Part<Image>(w.blockWorkers.transform);
			w.button = w.gameObject.AddComponent<Button>();
			w.imageBuild = Part<Image>(w.transform);
			w.ImageMoney = Part<Image>(w.transform);
			w.numMoney = NewText("Cost", w.transform);
		}
		// The next Build() wires the same order, which is how a reload finds fac[2] and wk[1]
		// again.
		CControllerSave save = Part<CControllerSave>(s);
		save.builds = k.fac.Select(c => c.build).ToArray();
		save.workers = k.wk;

		k.credit = Part<CBlockMoney>(s);
		// The loan that must be paid off before the congratulations panel opens.
		k.credit.creditCount = 1000;
		k.credit.panCredit = Part<Transform>(k.credit.transform, "PanCredit").gameObject;
		k.credit.butPay = Part<Button>(k.credit.panCredit.transform);
		Text[] t = Parts<Text>(3, k.credit.panCredit.transform);
		(k.credit.text, k.credit.textNoMoney, k.credit.money) = (t[0], t[1], t[2]);

		HelpController help = Part<HelpController>(s);
		help.showClickToStartOnSkip = false;
		HelpElements els = Part<HelpElements>(s);
		els.elements = new[] { Part<HelpElement>(els.transform) };
		els.elements[0].pause = 1f;
		UICharactersGame chars = Part<UICharactersGame>(s);
		chars.face = Parts<Image>(2, chars.transform);
		chars.dialogFon = Parts<Image>(2, chars.transform);
		chars.dialogText = Parts<Text>(2, chars.transform);
		chars.nameText = Parts<Text>(2, chars.transform);
		chars.buttons = Parts<Text>(2, chars.transform);
		k.ui = Part<UIButtonsInGame>(s);
		k.ui.butMenu = Part<Button>(k.ui.transform);
		NewText("Text", k.ui.butMenu.transform);

		UIPanelMenuInClicker menu = Prefab<UIPanelMenuInClicker>(6);
		UIPanelReplayClicker replay = Prefab<UIPanelReplayClicker>(4);
		UIPanelCongratulationsClicker congr = Prefab<UIPanelCongratulationsClicker>(4);
		FxFireworksOnScreen fw = Prefab<FxFireworksOnScreen>();
		fw.prefFireworks = Prefab("Firework");
		fw.clipBoom = new[] { new AudioClip() };
		congr.prefFxFireworksOnScreen = fw.gameObject;
		UIPanelLoader loader = Part<UIPanelLoader>(s);
		// Panel kinds and prefabs pair by index.
		loader.panelsTip = new[] { UIPanels.Menu, UIPanels.RestartLevel, UIPanels.Congratulations };
		loader.panels = new[] { menu.gameObject, replay.gameObject, congr.gameObject };

		s.gameObject.SetActive(true);
		return k;
	}

	/// <summary>
	/// The saved line read as longs: money at index 0, goods at index 1.
	/// </summary>
	static long[] Saved() => Profile.GetLineLong(Profile.Keys.ClickerControl, true);

	[Fact]
	public void AClickTradesGoodsForMoney()
	{
		Clicker k = Build();
		Host.Frame();
		Assert.Equal(("100", "100"), (k.cc.numMoney.text, k.cc.numGoods.text));
		k.cc.ClickOnCentr();
		// One click at 100 goods trades a single good for $1.
		Assert.Equal((101L, 99L), (ClickerController.Money, ClickerController.Goods));
		Assert.Equal("+1$", Object.FindObjectOfType<CClickText>().txt.text);
		Host.Run(0.2f);
		Assert.Contains(k.cc.cBase.mf.sharedMesh, k.cc.cBase.meshes);

		// The step grows with the stock, and an empty stock trades nothing.
		ClickerController.Goods = 600000000;
		k.cc.ClickOnCentr();
		// At 600,000,000 goods the step is 100,000, so money goes from 101 to 100,101.
		Assert.Equal(("100,101", "599,900,000"), (k.cc.numMoney.text, k.cc.numGoods.text));
		ClickerController.Goods = 1500;
		k.cc.ClickOnCentr();
		// At 1,500 goods the step is 5, so money reaches 100,106.
		Assert.Equal(1495, ClickerController.Goods);
		ClickerController.Goods = 1;
		k.cc.ClickOnCentr();
		k.cc.ClickOnCentr();
		// With one good left, the first click takes it (money 100,107) and the second trades
		// nothing.
		Assert.Equal((100107L, "0"), (ClickerController.Money, k.cc.numGoods.text));
	}

	[Fact]
	public void AFactoryLevelIsBoughtAndRefusedWithoutMoney()
	{
		Clicker k = Build();
		Host.Frame();
		CButton f = k.fac[0];
		f.GetComponent<CInfoElement>().PoinerEnter();
		Assert.Equal(("5", "10"), (k.info[2].text, k.info[4].text));
		f.Click();
		// The cost of 50 is paid out of 100; level 1 then costs 100 and yields 10.
		Assert.Equal((50L, 1, 100, 10), (ClickerController.Money, f.build.Level, f.build.Cost, f.build.Goods));
		Assert.Equal(("1", "100", "10", "20"), (f.numLevel.text, f.numMoney.text, k.info[2].text, k.info[4].text));
		Assert.True(f.build.meshBuild.enabled);
		f.Click();
		Host.Frame();
		Assert.Equal((50L, 1), (ClickerController.Money, f.build.Level));
		// The second click, at 50 money, is refused, and the next frame disables the button.
		Assert.False(f.button.interactable);

		ClickerController.Money = 100000000;
		for (int i = 0; i < 16; i++) f.Click();
		Host.Frame();
		// Levels stop at 15, where the cost is 50·2^15; the clicks beyond that do nothing, and the
		// cost panel and the button go away.
		Assert.Equal((15, 50 << 15), (f.build.Level, f.build.Cost));
		Assert.False(f.panMoney.activeSelf || f.button.interactable);

		k.tabs.ShowPanelWorker();
		// Showing the worker tab moves the builds panel down by 500 and the worker panel to 0, and
		// disables the worker tab's own button.
		Assert.Equal((-500f, 0f), (k.tabs.panelBuilds.transform.localPosition.y, k.tabs.panelWorker.transform.localPosition.y));
		Assert.False(k.tabs.buttonWorker.interactable);
	}

	[Fact]
	public void ATrainPicksUpAFactorysGoodsAndAddsThemOnArrival()
	{
		Clicker k = Build();
		Host.Step = 0.1f;
		Host.Frame();
		ClickerController.Money = 1000;
		// 1,000 buys factories 0 and 1 for 50 and 100, one on each road.
		k.fac[0].Click();
		k.fac[1].Click();
		Assert.True(Host.RunUntil(() => k.trains.listTrains.Count == 1, 5.5f));
		Host.Frame();
		CTrain t = k.trains.listTrains[0];
		CBuild b = k.fac[t.GetRoadID].build;
		int carried = t.Goods;
		long goods = ClickerController.Goods;
		// Its clip would carry the train past the factory.
		t.trDirection.position = b.transform.position;
		Host.Frame();
		Host.Frame();
		// Two frames at the factory load its current goods.
		Assert.Equal(carried + b.Goods, t.Goods);
		Assert.Equal(t.Goods.ToString(), Object.FindObjectOfType<CTrainPanel>().txt.text);
		Assert.True(Host.RunUntil(() => k.trains.listTrains.Count == 0, 2.5f));
		// On arrival the whole load is added and saved, and the train's panel goes with it.
		Assert.Equal(goods + carried + b.Goods, ClickerController.Goods);
		Assert.Equal(ClickerController.Goods, Saved()[1]);
		Assert.Null(Object.FindObjectOfType<CTrainPanel>());
	}

	[Fact]
	public void AHiredWorkerTradesOnItsTimerUntilItsShiftEnds()
	{
		Clicker k = Build();
		Host.Frame();
		CButtonWorker w = k.wk[0];
		w.Click();
		w.Click();
		// The first hire spends all 100; the second is refused.
		Assert.Equal((0L, 1), (ClickerController.Money, w.GetCountWorker));
		Assert.Equal("1", w.blockWorkers.num.text);
		Assert.EndsWith(" (1)", k.info[0].text);
		Host.Frame();
		// The first trade comes on the next frame: one good for $1.
		Assert.Equal((1L, 99L), (ClickerController.Money, ClickerController.Goods));
		Host.Run(2.1f);
		// The next trade comes 2 s later.
		Assert.Equal(2L, ClickerController.Money);
		Host.Step = 0.5f;
		Host.Run(28f);
		// After more than 30 s the shift is over: no worker is left, the block is hidden and
		// trading stops.
		Assert.Equal(0, w.GetCountWorker);
		Assert.False(w.blockWorkers.gameObject.activeSelf);
		long money = ClickerController.Money;
		Host.Run(4f);
		Assert.Equal(money, ClickerController.Money);
	}

	[Fact]
	public void PayingTheCreditOpensTheCongratulations()
	{
		Clicker k = Build();
		Host.Frame();
		k.credit.ClickPay();
		// At 100 money the 1,000 loan can't be paid: nothing is taken, and the button is disabled.
		Assert.Equal((100L, "1,000"), (ClickerController.Money, k.credit.money.text));
		Assert.False(k.credit.butPay.interactable);
		ClickerController.Money = 1500;
		Host.Frame();
		Assert.True(k.credit.butPay.interactable && k.credit.text.gameObject.activeSelf);
		k.credit.ClickPay();
		Assert.False(k.credit.panCredit.activeSelf);
		// Money 500 is 1,500 less the 1,000 loan; goods stay at 100.
		Assert.Equal(new long[] { 500, 100, 0, 1 }, Saved());
		ClickerController.Money = 700;
		CControllerSave.Save();
		Assert.Equal(500, Saved()[0]); // at most one save every 3 s
		UIPanelCongratulationsClicker c = Object.FindObjectOfType<UIPanelCongratulationsClicker>();
		Host.Frame();
		Assert.Equal("The loan is paid off!", c.texts[2].text);
		Assert.NotNull(Object.FindObjectOfType<FxFireworksOnScreen>());
		c.Click();
		Assert.True(RunTo(Scenes.NameClickerFinal));
		Assert.Equal(700, Saved()[0]); // the save on leaving is not throttled
	}

	[Fact]
	public void WhatWasSavedIsLoadedByTheNextClickerScene()
	{
		Clicker k = Build();
		Host.Run(1.2f);
		CControllerSave.Save(); // as a train's arrival does: leaving 1.5 s later must still save
		ClickerController.Money = 5000;
		// Factory 2 levels twice, for 150 and then 300, so level 2 costs 600; worker 1 is hired
		// twice, for 200 each.
		k.fac[2].Click();
		k.fac[2].Click();
		k.wk[1].Click();
		k.wk[1].Click();
		Host.Run(1.5f);
		k.ui.ClickOnMenu(k.ui.butMenu);
		// Opening the menu pauses the scene.
		Assert.True(TimePause.Pause);
		(long money, long goods) = (ClickerController.Money, ClickerController.Goods);
		Object.FindObjectOfType<UIPanelMenuInClicker>().ClickOnEXITMENU();
		Assert.True(RunTo(Scenes.NameMenu));

		Clicker n = Build();
		Host.Frame();
		// The next build loads money and goods as they were on leaving.
		Assert.Equal((money, goods), (ClickerController.Money, ClickerController.Goods));
		Assert.Equal((2, 600, "2"), (n.fac[2].build.Level, n.fac[2].build.Cost, n.fac[2].numLevel.text));
		Assert.Equal(2, n.wk[1].GetCountWorker);
		Assert.InRange(n.wk[1].TimerWorkig, 1f, 2.9f);
		// The help does not start again.
		Assert.False(HelpController.Activate());
		Assert.True(n.credit.panCredit.activeSelf);
	}

	[Fact]
	public void ARestartFromTheMenuResetsTo100And100()
	{
		Clicker k = Build();
		Host.Frame();
		ClickerController.Money = 5000;
		k.fac[0].Click();
		CControllerSave.Save();
		// The leaving save skips the 3 s throttle: only the reset keeps it from overwriting the reset.
		Host.Run(3.1f);
		// Escape opens the in-game menu and pauses, as the menu button does.
		Key(KeyCode.Escape);
		Assert.True(TimePause.Pause);
		Object.FindObjectOfType<UIPanelMenuInClicker>().ClickOnREPLAY();
		Object.FindObjectOfType<UIPanelReplayClicker>().ClickOnYes();
		Assert.True(RunTo("Loading"));
		// Restart reloads the Clicker scene through the Loading scene.
		Assert.Equal(Scenes.NameClicker, Loading.Level);

		Clicker n = Build();
		Host.Frame();
		// The reset gives 100 money, 100 goods and factory 0 at level 0, despite the earlier save.
		Assert.Equal((100L, 100L, 0), (ClickerController.Money, ClickerController.Goods, n.fac[0].build.Level));
	}
}
