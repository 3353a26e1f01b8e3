/*
 * Tests a level from start to finish: the goods bank and its GUI, the countdown clock with its
 * green and red zones, missions and their UI blocks, and the congratulations panel that scores the
 * level and stores progress in Profile. Level3 builds the level through LevelScene.Build and adds
 * the two end panels, each paired by index with its UIPanels kind, and a music controller. It
 * keeps the level in a field so that Finish and the tests can reach its panels. Missions adds a
 * BalanceMission with one block per configuring delegate and a MissionBlockUI for each block.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelProgressTests : TestBase
{
	/// <summary>
	/// Set by Level3; Finish reads its panels, so Level3 must run first.
	/// </summary>
	LevelScene level;

	/// <summary>
	/// Each clip is named, so MusicClip can tell which one the music source is playing.
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name, length = 60f };

	/// <summary>The helper's Level3 with its two end panels and the level's music (summer theme).</summary>
	LevelScene Level3(params (Goods, int)[] goods)
	{
		level = LevelScene.Build(NewLocalization(), true, 1, goods);
		UIPanelCongratulations c = Prefab<UIPanelCongratulations>(10);
		Transform t = c.transform;
		c.numbers = Parts<Text>(6, t);
		c.clipShock = level.Clip;
		(c.fxConfit, c.prefFxFireworksOnScreen) = (Prefab("Confetti"), Prefab("Fireworks"));
		(c.starImage, c.starRender, c.foneExelent) = (Part<Image>(t), Part<Image>(t), Part<Image>(t));
		(c.starTransform, c.rectPanel) = (Part<RectTransform>(t), Part<RectTransform>(t));
		// panelsTip and panels are paired by index: TimeOver to the time-over prefab,
		// Congratulations to c.
		level.Panels.panelsTip = new[] { UIPanels.TimeOver, UIPanels.Congratulations };
		level.Panels.panels = new[] { Prefab<UIPanelTimeOver>(3).gameObject, c.gameObject };
		ControllerMusic music = Add<ControllerMusic>();
		music.theme = ControllerMusic.MusicTheme.GamePlaySummer;
		(music.clipGamePlaySummer, music.clipSlow, music.clipAmbienceSummer) = (Clip("summer"), Clip("slow"), Clip("ambience"));
		(music.clipTimeOver, music.clipGameOver, music.clipWin) = (Clip("timeOver"), Clip("gameOver"), Clip("win"));
		music.gameObject.SetActive(true);
		return level;
	}

	/// <summary>
	/// The name of the clip on the Music object's AudioSource.
	/// </summary>
	static string MusicClip => UnityEngine.Object.FindObjectOfType<Music>().GetComponent<AudioSource>().clip.name;

	/// <summary>The level's missions (BalanceMission, tag "BalanceMission") and a MissionBlockUI per block.</summary>
	static MissionBlockUI[] Missions(params Action<BalanceMissionBlock>[] blocks)
	{
		BalanceMission m = Add<BalanceMission>();
		m.tag = "BalanceMission";
		// Every block gets textID "COMPLETENESS" before its delegate runs, so the UI reads
		// "Completion"; a delegate may still override it.
		m.block = blocks.Select(s => { var b = m.gameObject.AddComponent<BalanceMissionBlock>(); b.textID = "COMPLETENESS"; s(b); return b; }).ToArray();
		m.gameObject.SetActive(true);
		// One arrow prefab is shared by every block UI; clicking a block spawns ArrowPointer
		// copies of it.
		GameObject arrow = Prefab("Arrow");
		arrow.AddComponent<ArrowPointer>();
		return Enumerable.Range(0, blocks.Length).Select(i =>
		{
			MissionBlockUI ui = Add<MissionBlockUI>();
			(ui.blockID, ui.text, ui.pixel, ui.pixelGreen, ui.prefArrowPointer) = (i, Part<Text>(ui.transform), Part<Image>(ui.transform), new Sprite(), arrow);
			ui.gameObject.SetActive(true);
			return ui;
		}).ToArray();
	}

	/// <summary>
	/// The values of goods 1 to 5 in enum order; Wood comes second, as the 105 in the bank test
	/// shows.
	/// </summary>
	static int[] Goods5 => Enumerable.Range(1, 5).Select(g => Bank.GetValue((Goods)g)).ToArray();
	/// <summary>
	/// Progress lines are indexed from zero by level, so level 3 is index 2 and level 4 is index 3.
	/// </summary>
	static bool Line(Profile.Keys k, int i) => Profile.GetLineBool(k)[i];

	/// <summary>Finishes the level's only mission (two Wood asked) and opens the congratulations, started.</summary>
	UIPanelCongratulations Finish()
	{
		// The two Wood meet the mission. After 2.1 s the panel is open, and one more frame lets it
		// start.
		Bank.IncGoods(Goods.Wood, 2);
		Host.Run(2.1f);
		Host.Frame();
		return level.Panels.GetComponentInChildren<UIPanelCongratulations>();
	}

	[Fact]
	public void TheBankKeepsEachGoodAndGUIBankShowsItsValue()
	{
		Profile.CreatePlayer(Profile.CHEATCODE, 0);
		Level3((Goods.Wood, 5));
		Add<TestTest>().gameObject.SetActive(true);
		// cargo costs 3 and trades for 4 Stone; dear costs 500, more than the Cash held.
		Job cargo = level.AddJob<Job>(new Vector3(2, 0, 1), 3, j => (j.balance.cargo, j.balance.barterGoods, j.balance.barterCount) = (true, new[] { Goods.Stone }, new[] { 4 }));
		Job dear = level.AddJob<Job>(new Vector3(2, 0, -2), 500);
		// The bank element stays hidden until the first frame.
		Assert.False(level.Element(Goods.Wood).gameObject.activeSelf);
		Host.Frame();
		// Every good starts at 100, and Wood gets the level's extra 5.
		Assert.Equal(new[] { 100, 105, 100, 100, 100 }, Goods5);
		Assert.Equal("105", level.Element(Goods.Wood).number.text);
		Assert.Equal("gui_bank_fx", level.Element(Goods.Wood).GetComponent<Animator>().CurrentState);

		// With the cheat player, each key adds one to one of the five goods.
		foreach (KeyCode k in new[] { KeyCode.A, KeyCode.S, KeyCode.D, KeyCode.F, KeyCode.G }) Key(k);
		Assert.Equal(new[] { 101, 106, 101, 101, 101 }, Goods5);
		level.TakeClickToStart();
		level.Click(cargo);
		// 101 Cash minus the job's price of 3 leaves 98.
		Assert.Equal("98", level.Element(Goods.Cash).number.text);
		Assert.True(Host.RunUntil(() => UnityEngine.Object.FindObjectOfType<FXGoodsAdd>() != null, 10f));
		FXGoodsAdd fx = UnityEngine.Object.FindObjectOfType<FXGoodsAdd>();
		// Stone goes from 101 to 105 with the 4 traded in.
		Assert.Equal(("+4", "105"), (fx.number.text, level.Element(Goods.Stone).number.text));
		Assert.Equal("CanvasLevel", fx.transform.parent.tag);
		// The fly-up effect lives between 1.4 s and 1.6 s.
		Host.Run(1.4f);
		Assert.True(fx != null);
		Host.Run(0.2f);
		Assert.True(fx == null);

		level.Click(dear);
		// Cash cannot cover 500, so its element plays the red animation while Wood keeps the
		// normal one.
		Assert.Equal("gui_bank_fxRed", level.Element(Goods.Cash).GetComponent<Animator>().CurrentState);
		Assert.Equal("gui_bank_fx", level.Element(Goods.Wood).GetComponent<Animator>().CurrentState);
	}

	[Fact]
	public void TheClockRunsGreenThenRedThenTimeIsUpAndReplayReloadsTheLevelThroughLoading()
	{
		Level3();
		level.Balance.timer = 5f;
		GUINumberLevel number = Add<GUINumberLevel>();
		number.num = Part<Text>(number.transform);
		number.gameObject.SetActive(true);
		Host.Run(1f);
		// After a second the clock still shows the full 5 s, because it waits for the start click.
		Assert.Equal(("Level 3", "Time", 5f), (number.num.text, level.Timer.textTime.text, GUILevelTimer.GetTimer()));
		level.TakeClickToStart();
		Host.Run(2.5f);
		// Half of the 5 s has run, so the green line is near half full.
		Assert.InRange(level.Timer.lineGreen.fillAmount, 0.4f, 0.55f);
		Assert.True(Host.RunUntil(GUILevelTimer.GetRedZone, 3f));
		Assert.Equal(Color.red, level.Timer.lineRed.color);
		Host.Run(0.6f);
		Assert.Equal("timeOver", MusicClip);
		// The time-over music starts first, and the panel follows within 0.2 s.
		Assert.True(Host.RunUntil(() => level.Panels.GetComponentInChildren<UIPanelTimeOver>() != null, 0.2f));
		Host.Frame();
		UIPanelTimeOver over = level.Panels.GetComponentInChildren<UIPanelTimeOver>();
		Assert.Equal(new[] { "Time's up!", "Replay level", "Exit to menu" }, over.texts.Select(x => x.text));
		// Game over freezes time; replay below sends Level3 through Loading and restores a time
		// scale of 1.
		Assert.True(GUILevelTimer.IsGameOver && Time.timeScale == 0f);

		over.ClickOnReplay();
		Assert.True(RunTo("Loading", 1f));
		Assert.Equal(("Level3", 1f), (Loading.Level, Time.timeScale));
	}

	[Fact]
	public void InRelaxedModeNoClockRunsAndTheFinishShowsNoStarNorTimeBonuses()
	{
		Profile.SetBool(Profile.Keys.GameModeNoTime, true);
		Level3();
		Missions(x => (x.activateGoods, x.goods, x.goodsCount) = (true, Goods.Wood, 2));
		level.TakeClickToStart();
		Host.Run(1f);
		// In relaxed mode the timer holds 600 and its panel stays hidden.
		Assert.Equal((600f, false), (GUILevelTimer.GetTimer(), level.Timer.panel.activeSelf));
		UIPanelCongratulations p = Finish();
		Host.Run(1.5f);
		// No star and no time bonus line, and no fireworks, yet the level is still stored as a
		// fast finish.
		Assert.Equal(("Good job!", false, false), (p.texts[0].text, p.starRender.enabled, p.numbers[2].gameObject.activeSelf));
		Assert.Null(GameObject.Find("Fireworks(Clone)"));
		Assert.True(Line(Profile.Keys.LevelFastEnd, 2));
	}

	[Fact]
	public void AMissionOfTwoJobsCountsDownAsWorkersEndThem()
	{
		Level3((Goods.Cash, 10));
		JobTree a = level.AddTree(new Vector3(2, 0, 1), 1), b = level.AddTree(new Vector3(2, 0, -2), 1);
		MissionBlockUI[] m = Missions(x => (x.activate, x.showLeft, x.jobs) = (true, true, new Job[] { a, b }),
			x => (x.activateGoods, x.goods, x.goodsCount) = (true, Goods.Wood, 50), x => { });
		level.TakeClickToStart();
		Assert.Equal("Completion (left: 2)", m[0].text.text);
		// The third block's delegate turned nothing on, so its UI stays hidden and only two
		// missions count.
		Assert.False(m[2].gameObject.activeSelf);
		Assert.Equal(2, Statistic.Instance.countMission);
		bool Pointers() => a.jobPointer.GetComponent<Renderer>().enabled && b.jobPointer.GetComponent<Renderer>().enabled;
		// Hovering shows both jobs' pointers, and moving away hides them.
		m[0].CursorOn();
		Assert.True(Pointers());
		m[0].CursorOut();
		Assert.False(Pointers());
		m[0].CursorClick();
		m[0].CursorClick();
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<ArrowPointer>().Length);

		level.Click(a);
		Assert.True(LevelScene.RunUntil(a, JobStatus.JobEnd));
		Assert.Equal("Completion (left: 1)", m[0].text.text);
		level.Click(b);
		Assert.True(LevelScene.RunUntil(b, JobStatus.JobEnd));
		// When every job is done, the text drops its count, fades to half alpha and takes the
		// green pixel, and the mission count falls to 1.
		Assert.Equal(("Completion", 0.5f), (m[0].text.text, m[0].text.color.a));
		Assert.Same(m[0].pixelGreen, m[0].pixel.sprite);
		Assert.Equal(1, Statistic.Instance.countMission);
	}

	[Fact]
	public void TheLastMissionOpensTheCongratulationsThatStoreTheProgressAndGoOnToBonus()
	{
		Level3((Goods.Cash, 10));
		Missions(x => (x.activateGoods, x.goods, x.goodsCount) = (true, Goods.Wood, 2));
		level.TakeClickToStart();
		UIPanelCongratulations p = Finish();
		// The mission's Wood is taken out of the bank when it completes.
		Assert.Equal(0, Bank.GetValue(Goods.Wood));
		Assert.True(ControllerRent._this.IsFinishedLevel());
		Assert.Equal(("Excellent job!", true), (p.texts[0].text, p.foneExelent.enabled));
		Assert.True(GameObject.Find("Fireworks(Clone)") != null);
		Host.Run(3f);
		Assert.Equal("win", MusicClip);
		Assert.True(p.starRender.enabled && p.texts[7].gameObject.activeSelf);
		// 10 Cash left (50), fast game (100), free time (99 of 100)
		Assert.Equal(new[] { "0", "50", "100", "99", "249", "249" }, p.numbers.Select(n => n.text));
		// Level 3 ended and fast, and level 4 opened.
		Assert.True(Line(Profile.Keys.LevelEnd, 2) && Line(Profile.Keys.LevelOpen, 3) && Line(Profile.Keys.LevelFastEnd, 2));
		Assert.Equal((249, 249), (Scores.GetScoresOnLevel(3), Profile.GetInt(Profile.Keys.PlayerScores)));

		p.Click();
		Assert.True(RunTo(Scenes.NameBonus, 1f));
		// A click goes on to the bonus scene, which is told level 4 comes next.
		Assert.Equal(4, Scenes.bonusNextLevel);
	}

	[Fact]
	public void AFinishInTheRedZoneIsNotFastAndAScoreUnderTheRecordIsNotStored()
	{
		// A stored record of 1000 for level 3 is above anything this run scores.
		Profile.SetLineInt(Profile.Keys.LevelScores, 2, 1000, 50);
		Profile.SetLineInt(Profile.Keys.BonusBuilds, 0, 1, 14);
		Level3();
		level.Balance.timer = 1f;
		Missions(x => (x.activateGoods, x.goods, x.goodsCount) = (true, Goods.Wood, 2));
		level.TakeClickToStart();
		// The finish comes after the red zone starts, so it is not fast.
		Assert.True(Host.RunUntil(GUILevelTimer.GetRedZone, 1f));
		UIPanelCongratulations p = Finish();
		Assert.True(Line(Profile.Keys.LevelEnd, 2) && !Line(Profile.Keys.LevelFastEnd, 2));
		// The record stays at 1000, and since the score is not stored the player total stays 0.
		Assert.Equal((1000, 0), (Scores.GetScoresOnLevel(3), Profile.GetInt(Profile.Keys.PlayerScores)));
		Assert.Equal(("Good job!", false, false), (p.texts[0].text, p.foneExelent.enabled, p.texts[7].gameObject.activeSelf));

		p.Click();
		// Here the click sends Level4 through Loading instead of going to the bonus scene.
		Assert.True(RunTo("Loading", 1f));
		Assert.Equal("Level4", Loading.Level);
	}
}
