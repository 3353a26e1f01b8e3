/*
 * Plays a level's tutorial help and its pause menu through the test host. Level() builds the
 * level, its four pause panels listed in the same order as their UIPanels kinds, Escape input and
 * the in-game menu button. Help() adds the characters' dialog UI, the list of help elements, the
 * controller with one arrow and the skip button, in that order, and returns the controller;
 * Element() lets a test set a HelpElement's fields before it is activated. The tests check which
 * element is active, what the dialog shows, whether the level timer runs, and which panel or scene
 * a click leads to.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelpPauseTests : TestBase
{
	/// <summary>
	/// Level() and Help() set these fields, so a test must call those helpers before reading them.
	/// </summary>
	LevelScene level;
	UIButtonsInGame buttons;
	UICharactersGame ui;
	HelpSkipBut skip;

	/// <summary>The level with its pause menu's panels, Escape (ControllerGameInput) and the menu button.</summary>
	void Level()
	{
		level = LevelScene.Build(NewLocalization(), true, 1, (Goods.Cash, 10));
		// panelsTip and panels are filled in the same order: menu, restart, exit to menu, quit
		// question.
		level.Panels.panelsTip = new[] { UIPanels.Menu, UIPanels.RestartLevel, UIPanels.ExitToMenu, UIPanels.QuestionExit };
		level.Panels.panels = new[] { Prefab<UIPanelMenu>(6).gameObject, Prefab<UIPanelReplay>(4).gameObject, Prefab<UIPanelExitToMenu>(4).gameObject, Prefab<UIPanelExitGame>(3).gameObject };
		Add<ControllerGameInput>().gameObject.SetActive(true);
		buttons = Add<UIButtonsInGame>();
		Part<Text>(buttons.butMenu = Part<Button>(buttons));
		buttons.gameObject.SetActive(true);
	}

	/// <summary>The help of the level: the characters' faces and dialogs, the elements' list, the controller with an arrow, the skip button.</summary>
	HelpController Help(params HelpElement[] elements)
	{
		ui = Add<UICharactersGame>();
		(ui.face, ui.dialogFon) = (Parts<Image>(2, ui), Parts<Image>(2, ui));
		(ui.dialogText, ui.nameText, ui.buttons) = (Parts<Text>(2, ui), Parts<Text>(2, ui), Parts<Text>(2, ui));
		// One sprite for each Faces name after the first enum member, named after that member, so
		// a test can tell which face is shown from the sprite's name.
		ui.listFaces = Enum.GetNames(typeof(Faces)).Skip(1).Select(n => new Sprite { name = n }).ToArray();
		ui.gameObject.SetActive(true);
		HelpElements list = Add<HelpElements>();
		list.elements = elements;
		list.gameObject.SetActive(true);
		HelpController help = Add<HelpController>();
		// A single arrow, which the first test expects at the screen point of its element's
		// arrowIn target.
		help.arrow = new[] { Part<HelpArrow>(help) };
		help.gameObject.SetActive(true);
		skip = Add<HelpSkipBut>();
		skip.text = Part<Text>(skip);
		skip.gameObject.SetActive(true);
		return help;
	}

	/// <summary>
	/// Runs the test's setup on the inactive element and only then activates it.
	/// </summary>
	static HelpElement Element(Action<HelpElement> setup)
	{
		HelpElement e = Add<HelpElement>();
		setup(e);
		e.gameObject.SetActive(true);
		return e;
	}

	T Open<T>(Action click) where T : UIPanel
	{
		click();
		Host.Frame();
		// Returns the one active panel of type T after the click and one frame, or null if none is
		// active; SingleOrDefault throws if two are active.
		return level.Panels.GetComponentsInChildren<T>().SingleOrDefault(p => p.gameObject.activeSelf);
	}

	[Fact]
	public void AHelpWaitsForAClickOnItsJobThenForGoodsAndEndsInTheLevelsStart()
	{
		Level();
		// other is a second tree that shows clicks on jobs outside the help are refused.
		JobTree tree = level.AddTree(new Vector3(2, 0, 1)), other = level.AddTree(new Vector3(2, 0, -2));
		(tree.balance.cargo, tree.balance.barterGoods, tree.balance.barterCount) = (true, new[] { Goods.Wood }, new[] { 5 });
		HelpElement first = Element(e =>
		{
			(e.face, e.facePos, e.textTag, e.showGUI) = (Faces.Director, UICharactersPosition.Right, "HELLO", true);
			(e.clickOnJob, e.job, e.skipClickToStart) = (true, tree, true); // jobs take clicks only once the level is started
			(e.arrowIn, e.arrowAngle) = (new[] { tree.transform }, new[] { 90f });
		});
		HelpElement second = Element(e =>
		{
			(e.face, e.facePos, e.textTag, e.hideDialogOnEnd) = (Faces.Girl, UICharactersPosition.Left, "HELLO_2", true);
			(e.goodsWaiting, e.goodsCount, e.goodsIs, e.showClickToStart) = (Goods.Wood, 5, true, true);
		});
		HelpController help = Help(first, second);
		Host.Frame();
		Assert.True(first.activate && help.gameObject.activeSelf && skip.gameObject.activeSelf);
		// The Right face position fills slot 0 of the faces, names and dialogs; the Left position
		// used later fills slot 1.
		Assert.Equal(("Skip", "Director", "Hello!", "Director"), (skip.text.text, ui.nameText[0].text, ui.dialogText[0].text, ui.face[0].sprite.name));
		Assert.True(ui.face[0].enabled && !ui.face[1].enabled && !ui.buttons[0].enabled);
		// The arrow is placed at the screen point of the first arrowIn transform.
		Assert.Equal(Camera.main.WorldToScreenPoint(tree.transform.position), help.arrow[0].transform.position);

		level.Click(other); // only the help's job takes a click
		Assert.Equal(JobStatus.Waiting, other.Status);
		level.Click(tree);
		Assert.Equal(JobStatus.WorkerMove, tree.Status);
		Assert.True(second.activate && !first.activate);
		// Once its job is clicked, the first element hands over to the second, and the controller
		// object is inactive while that one waits.
		Assert.False(help.gameObject.activeSelf);
		Assert.Equal(("Margaret", "Hello again!", "Girl"), (ui.nameText[1].text, ui.dialogText[1].text, ui.face[1].sprite.name));
		Host.Run(1f);
		Assert.Equal(600f, GUILevelTimer.GetTimer()); // the clock waits for the help

		// The second element waits for 5 Wood, which the tree's cargo of 5 brings into the Bank;
		// then Activate returns false.
		Assert.True(Host.RunUntil(() => !HelpController.Activate(), 10f));
		Assert.Equal(5, Bank.GetValue(Goods.Wood));
		Assert.False(ui.dialogText[1].enabled || skip.gameObject.activeSelf);
		Host.Frame();
		// One frame after the end the controller is destroyed, and because the second element has
		// showClickToStart, the level waits for a click to start.
		Assert.True(help == null && GUILevelTimer.ClickToStart);
		Host.Run(1f);
		// The clock now runs: 600 less about one second.
		Assert.InRange(GUILevelTimer.GetTimer(), 598.9f, 599.1f);
	}

	[Fact]
	public void SkipEndsTheHelpAtOnceAndShowsClickToStart()
	{
		Level();
		JobTree tree = level.AddTree(new Vector3(2, 0, 1));
		// blockClickOnJob stops jobs from taking clicks while this element is shown, and
		// showButtonNext enables the button text in slot 0.
		HelpElement first = Element(e => (e.face, e.facePos, e.textTag, e.showButtonNext, e.blockClickOnJob) = (Faces.Banker, UICharactersPosition.Right, "HELLO", true, true));
		HelpElement second = Element(e => e.pause = 0.1f);
		HelpController help = Help(first, second);
		Host.Frame();
		Assert.True(ui.buttons[0].enabled && HelpController.IsBlockClickOnJob());
		skip.CursorOnBut(true);
		level.TakeClickToStart(); // a click on the skip button is no "next"
		Assert.True(first.activate);
		Assert.False(GUILevelTimer.ClickToStart);

		// Skipping ends every element at once: the second never activates, the UI and skip button
		// are hidden and the click block is lifted, so after the start click the tree takes its
		// click.
		skip.SkipHelp();
		Host.Frame();
		Assert.True(help == null && !HelpController.Activate() && !HelpController.IsBlockClickOnJob());
		Assert.False(second.activate || skip.gameObject.activeSelf || ui.face[0].enabled || ui.dialogText[0].enabled);
		level.TakeClickToStart();
		level.Click(tree);
		Assert.Equal(JobStatus.WorkerMove, tree.Status);
	}

	[Fact]
	public void AStepSkippedInALevelWithoutTimerHandsOnToTheNextStepOnly()
	{
		Level();
		// With isTimer off, the first element, marked skipIsNoTimer, is passed over in the first
		// frame. The second becomes active, hides the zone and the skip button, and its 5 s pause
		// keeps the third from starting.
		level.Balance.isTimer = false;
		GameObject zone = new GameObject("zone");
		HelpElement skipped = Element(e => (e.skipIsNoTimer, e.endInActivate, e.showBlockZoneClick) = (true, true, new[] { zone }));
		HelpElement next = Element(e => (e.pause, e.hideScipButton, e.hideBlockZoneClick) = (5f, true, new[] { zone }));
		HelpElement last = Element(e => e.pause = 5f);
		Help(skipped, next, last);
		Host.Frame();
		Assert.True(next.activate);
		Assert.False(last.activate || skip.gameObject.activeSelf || zone.activeSelf);
	}

	[Fact]
	public void EscapeOrTheMenuButtonPausesAndEscapeOrContinueResumes()
	{
		Level();
		// The level is started first so the timer is running before the pause.
		level.TakeClickToStart();
		Key(KeyCode.Escape);
		Host.Frame();
		UIPanelMenu menu = level.Panels.GetComponentInChildren<UIPanelMenu>();
		Assert.Equal(new[] { "Menu", "Continue", "Replay level", "Options", "Exit to menu", "Exit game" }, menu.texts.Select(t => t.text));
		Assert.True(TimePause.Pause);
		float left = GUILevelTimer.GetTimer();
		Host.Run(1f);
		// While the game is paused the timer does not move.
		Assert.Equal(left, GUILevelTimer.GetTimer());
		menu.ClickOnCONTINUE();
		// Continue closes the menu and clears the pause in the same call, with no frame needed.
		Assert.False(TimePause.Pause || menu.gameObject.activeSelf);
		Host.Run(1f);
		Assert.True(GUILevelTimer.GetTimer() < left);

		menu = Open<UIPanelMenu>(() => buttons.ClickOnMenu(buttons.butMenu));
		// Opening the menu from the button also makes the button non-interactable until the menu
		// closes.
		Assert.True(TimePause.Pause && !buttons.butMenu.interactable);
		Key(KeyCode.Escape);
		// Escape while the menu is open closes it at once and does not open a second one.
		Assert.False(TimePause.Pause || menu.gameObject.activeSelf);
		Assert.True(buttons.butMenu.interactable);
		Assert.Empty(level.Panels.GetComponentsInChildren<UIPanelMenu>()); // Escape did not open it again
	}

	[Fact]
	public void ReplayAsksAndReloadsTheLevelThroughLoading()
	{
		Level();
		UIPanelMenu menu = Open<UIPanelMenu>(() => buttons.ClickOnMenu(buttons.butMenu));
		UIPanelReplay ask = Open<UIPanelReplay>(menu.ClickOnREPLAY);
		Assert.Equal("Restart the level?", ask.texts[0].text);
		ask.ClickOnYes();
		// Yes clears the pause and reaches the Loading scene within a second; a new loading object
		// then carries on to Level3.
		Assert.True(RunTo("Loading", 1f));
		Assert.False(TimePause.Pause);
		NewLoading();
		Assert.True(RunTo("Level3", 3f));
	}

	[Fact]
	public void ExitToMenuAsksAndNoGoesBackToThePauseMenu()
	{
		Level();
		UIPanelMenu menu = Open<UIPanelMenu>(() => buttons.ClickOnMenu(buttons.butMenu));
		UIPanelExitToMenu ask = Open<UIPanelExitToMenu>(menu.ClickOnEXITMENU);
		Assert.Equal("Exit to menu?", ask.texts[0].text);
		Assert.False(menu.gameObject.activeSelf);
		// No reopens the pause menu, still paused, and hides the question.
		menu = Open<UIPanelMenu>(ask.ClickOnNo);
		Assert.True(menu != null && TimePause.Pause);
		Assert.False(ask.gameObject.activeSelf);

		ask = Open<UIPanelExitToMenu>(menu.ClickOnEXITMENU);
		ask.ClickOnYes();
		// Yes goes to the menu scene.
		Assert.True(RunTo(Scenes.NameMenu, 1f));
	}

	[Fact]
	public void TheTopBarIsHiddenUntilLevelTwoIsFinishedThenGoesToTheTown()
	{
		Level();
		// Builds a new bar with four labelled buttons and runs one frame before it is checked.
		ButtonBlockUp Bar()
		{
			ButtonBlockUp b = Add<ButtonBlockUp>();
			b.buts = Parts<Button>(4, b);
			foreach (Button but in b.buts) Part<Text>(but);
			b.gameObject.SetActive(true);
			Host.Frame();
			return b;
		}
		ButtonBlockUp bar = Bar();
		Assert.Equal(new[] { "Menu", "Map", "Town", "Clicker" }, bar.buts.Select(b => b.transform.GetChild(0).GetComponent<Text>().text));
		// Before the LevelEnd flag is set, none of the buttons is shown.
		Assert.DoesNotContain(bar.buts, b => b.gameObject.activeSelf);

		// Sets the LevelEnd flag at index 1 of the profile line, which holds MAX_LEVEL entries.
		Profile.SetLineBool(Profile.Keys.LevelEnd, 1, true, Profile.MAX_LEVEL);
		bar = Bar();
		Assert.All(bar.buts, b => Assert.True(b.gameObject.activeSelf));
		// The third button, labelled Town, leads to the bonus scene.
		bar.ClickOnCity(bar.buts[2]);
		Assert.True(RunTo(Scenes.NameBonus, 1f));
	}

	[Fact]
	public void TestsBTogglesItsObject()
	{
		Test test = Add<Test>();
		test.gameObject.SetActive(true);
		Host.Frame();
		Key(KeyCode.B);
		// Pressing B deactivates the Test component's own GameObject.
		Assert.False(test.gameObject.activeSelf);
	}
}
