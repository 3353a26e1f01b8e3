/*
 * Tests the two level-select scenes, a map with a train and clouds and a bookshelf of mesh books,
 * plus the mesh GUI buttons they use. Fill uses reflection to give each null public field of a
 * component a fresh object of a fitting type. On fills a component and then activates it, so it
 * starts with every reference set. Finish writes level progress into Profile before a scene is
 * built, Common adds what both scenes share, and Map and Shelf build each scene. The tests click,
 * run host time, and check sprites, texts, Profile and the scene that Loading is sent to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelSelectTests : TestBase
{
	// As the scene's inspector would: every unset sprite, material, object, transform, renderer or UI field gets its own.
	static void Fill(object o)
	{
		// Only null public fields are filled, so anything the caller set first is kept.
		foreach (var f in o.GetType().GetFields().Where(f => f.GetValue(o) == null))
		{
			Type t = f.FieldType;
			// A Renderer field gets a MeshRenderer part, and any Graphic, such as Image or Text,
			// is added on its own new object.
			if (t == typeof(Sprite) || t == typeof(Material)) f.SetValue(o, Activator.CreateInstance(t));
			else if (t == typeof(GameObject)) f.SetValue(o, new GameObject(f.Name));
			else if (t == typeof(Transform)) f.SetValue(o, new GameObject(f.Name).transform);
			else if (t == typeof(Renderer)) f.SetValue(o, Part<MeshRenderer>(null, f.Name));
			else if (t == typeof(Button) || typeof(Graphic).IsAssignableFrom(t)) f.SetValue(o, new GameObject(f.Name).AddComponent(t));
		}
	}

	/// <summary>
	/// Fill runs before activation so startup code never sees an unset field.
	/// </summary>
	static T On<T>(T c) where T : Component { Fill(c); c.gameObject.SetActive(true); return c; }

	static Sprite[] Sprites(int n) => Enumerable.Range(0, n).Select(i => new Sprite()).ToArray();

	// Levels 1..n finished, level n+1 open.
	static void Finish(int n)
	{
		// Example: Finish(2) opens indices 0, 1 and 2 and ends 0 and 1, so levels 1 and 2 are
		// finished and level 3 is open.
		for (int i = 0; i <= n; i++)
		{
			Profile.SetLineBool(Profile.Keys.LevelOpen, i, true, Profile.MAX_LEVEL);
			if (i < n) Profile.SetLineBool(Profile.Keys.LevelEnd, i, true, Profile.MAX_LEVEL);
		}
	}

	// What both scenes hold: language, pause clock, fade, the history dialog.
	static HistoryDialogController Common()
	{
		NewLocalization();
		On(Add<TimePause>());
		On(Add<ScreenFade>());
		// Two faces, two dialog panels and two click-to-continue texts.
		var d = Add<HistoryDialogController>();
		d.face = new Renderer[] { Part<MeshRenderer>(), Part<MeshRenderer>() };
		d.dialogPanel = new[] { new GameObject(), new GameObject() };
		d.dialogClickToCon = new[] { NewText(), NewText() };
		return On(d);
	}

	static SLScene Map(out HistoryDialogController dlg, out SLMetkaLevel[] marks)
	{
		dlg = Common();
		var map = Add<SLScene>();
		map.buttons = new Image[50];
		map.stopers = new TrainStopper[50];
		// Button and stopper i both sit at x = i, so moving the train to x = 2 puts it on stopper
		// 2.
		for (int i = 0; i < 50; i++)
		{
			map.buttons[i] = Part<Image>();
			map.buttons[i].transform.localPosition = new Vector3(i, 0, 0);
			var s = map.stopers[i] = Part<TrainStopper>(null, "Stopper");
			s.tag = "TrainStopper";
			s.transform.position = new Vector3(i, 0, 0);
			s.activate = true;
			s.radios = 0.4f;
			s.speedStoping = 10f;
		}
		map.buttonsMenu = new[] { Part<Button>(), Part<Button>() };
		// One texture per level plus one more; a locked level shows levelTextures[50].
		map.levelTextures = Sprites(51);
		var train = Add<SLTrain>();
		train.trDirection = Part<Animation>().transform;
		train.clipDirections = new[] { new AnimationClip { name = "track", length = 100f } };
		var wheels = Part<Animation>(null, "Train");
		wheels.AddClip(new AnimationClip { name = "Moving", length = 1f, wrapMode = WrapMode.Loop }, "Moving");
		wheels.gameObject.AddComponent<MeshRenderer>();
		wheels.transform.SetParent(train.transform, false);
		train.trTrain = wheels.transform;
		train.smokeBlack = Part<ParticleSystem>();
		// Stopper i's track time is 2i, and the train starts from listTime[1] = 2.
		train.listTime = Enumerable.Range(0, 50).Select(i => i * 2f).ToArray();
		On(train);
		// Marks for levels 3 and 4: with Finish(2), mark 2 shows not ended and mark 3 shows
		// closed.
		marks = new[] { 2, 3 }.Select(id => { var m = Add<SLMetkaLevel>(); m.gameObject.AddComponent<Image>(); m.ButtonID = id; return On(m); }).ToArray();
		var cloud = Prefab("Cloud");
		cloud.AddComponent<SLCloud>();
		var sky = Add<SLCloudsGenerator>();
		sky.listClouds = new[] { cloud };
		On(sky);
		var music = Add<ControllerMusic>();
		music.clipMenu = new AudioClip();
		On(music);
		return On(map);
	}

	[Fact]
	public void MapShowsLevelStatesAndPlaysTheSelectedLevelThroughLoadingOrGoesBackToMenu()
	{
		Finish(2);
		SLScene map = Map(out var dlg, out var marks);
		Host.Frame();
		// Levels 1 and 2 ended, level 3 open but not ended, level 4 closed.
		Assert.Equal(new[] { map.sEndLevel, map.sEndLevel, map.sNotEndLevel, map.sCloseLevel }, map.buttons.Take(4).Select(b => b.sprite));
		Assert.Equal(new[] { marks[0].matNotEndLevel, marks[1].matCloseLevel }, marks.Select(m => m.GetComponent<Image>().sprite));
		// First visit: stored, and the buttons wait for the history dialog.
		Assert.True(Profile.GetBool(Profile.Keys.FirstShowHistorySelectLevel));
		// On the first visit the play button waits until the history dialog is skipped.
		Assert.False(map.buttonsMenu[1].gameObject.activeSelf);
		dlg.Skip();
		Host.Frame();
		Assert.True(map.buttonsMenu[0].gameObject.activeSelf);

		// Index 3 is the locked level 4: the locked text and picture show and the play button
		// stays hidden.
		map.ClickLevel(3);
		Host.Run(0.4f);
		Assert.Equal("Level 4", map.levelNomber.text);
		Assert.Equal(Localization.GetText("LEVEL-LOCKED"), map.levelTextEnd.text);
		Assert.Same(map.levelTextures[50], map.levelScreen.sprite);
		Assert.False(map.buttonsMenu[1].gameObject.activeSelf);

		map.ClickLevel(2);
		Host.Run(0.2f);
		Assert.Equal("Level 3", map.levelNomber.text);
		Assert.Equal(Localization.GetText("LEVEL-NOT-COMPLETED"), map.levelTextEnd.text);
		Assert.Same(map.levelTextures[2], map.levelScreen.sprite);
		Assert.True(map.buttonsMenu[1].gameObject.activeSelf);
		map.ClickLevel(2); // the second click within 0.3 s plays
		Assert.False(Music.GetMusic().Playing);
		Assert.True(RunTo("Loading"));
		// Builds the Loading scene, which then loads Level3 within 3 s.
		NewLoading();
		Assert.True(RunTo("Level3", 3f));
		Assert.Equal(new[] { "Loading", "Level3" }, SceneManager.LoadedScenes);

		map = Map(out dlg, out marks);
		Host.Frame();
		// The dialog is already stored as shown, so this time the button shows at once.
		Assert.True(map.buttonsMenu[1].gameObject.activeSelf);
		Assert.True(Music.GetMusic().Playing);
		map.ClickBack();
		Assert.False(Music.GetMusic().Playing);
		Assert.True(RunTo("Loading"));
		Assert.Equal("Menu", Loading.Level);
	}

	[Fact]
	public void InDemoModePlayPastTheDemoLevelsLoadsTheDemoScreen()
	{
		Profile.SetBool(Profile.Keys.FirstShowHistorySelectLevel, true);
		Finish(Scenes.DEMO_COUNT_LEVEL);
		SLScene map = Map(out _, out _);
		Host.Frame();
		// Set only after the map is built and reset in finally, since the static flag would carry
		// over into other tests.
		Scenes.DEMO_MODE = true;
		try
		{
			// With the demo levels finished, the open level is past them, so Play sends the demo
			// screen to Loading.
			map.ClickPlay();
			Assert.True(RunTo("Loading"));
		}
		finally { Scenes.DEMO_MODE = false; }
		Assert.Equal(Scenes.NameDemoSpecialScreen, Loading.Level);
	}

	[Fact]
	public void MapTrainRunsPastFinishedLevelsToTheCurrentStopperCloudsDriftAndTheMapScrolls()
	{
		Profile.SetBool(Profile.Keys.FirstShowHistorySelectLevel, true);
		Finish(2);
		SLScene map = Map(out _, out _);
		Host.Frame();
		SLTrain train = SLTrain._this;
		AnimationState track = train.trDirection.GetComponent<Animation>()["Direction0"];
		Assert.Equal(2f + 0.02f * 1.5f, track.time, 3); // starts from listTime[1]
		Assert.True(train.smokeBlack.isPlaying);
		// At x = 1 the train is on finished level 2's stopper, which passes it at speed 1.5.
		train.trDirection.position = new Vector3(1, 0, 0);
		Host.Run(0.5f);
		Assert.True(map.stopers[1].IsTrain);
		Assert.Equal(1.5f, track.speed);
		// Stopper 2 is the current level, so it stops both the track and the wheel animation.
		train.trDirection.position = new Vector3(2, 0, 0);
		Host.Run(0.5f);
		Assert.True(map.stopers[2].GetFirstContact);
		Assert.Equal(0f, track.speed);
		Assert.Equal(0f, train.trTrain.GetComponent<Animation>()["Moving"].speed);

		Transform sky = UnityEngine.Object.FindObjectOfType<SLCloudsGenerator>().transform;
		Assert.True(sky.childCount > 15);
		Transform cloud = sky.GetChild(0);
		float x = cloud.localPosition.x;
		Host.Run(1f);
		// Clouds drift between 0.02 and 0.05 units a second.
		Assert.InRange(cloud.localPosition.x - x, 0.019f, 0.051f);
		// Past the right edge, a cloud is destroyed within a second.
		cloud.localPosition = new Vector3(26.99f, 0, 0);
		Host.Run(1f);
		Assert.True(cloud == null);

		Assert.Equal(3.83f, map.transform.position.x, 2);
		// Scrolling for 2 s brings the map from x 3.83 to under 1 and disables the left button at
		// the end.
		map.MoveCameraCursorOnButton(false);
		Host.Run(2f);
		Assert.False(map.butMoveL.interactable);
		Assert.True(map.transform.position.x < 1f);
	}

	static T MeshButton<T>(float x) where T : MGUIButton
	{
		var b = Add<T>();
		// On the MGUI layer with a collider, so the GUI camera can pick it; the mesh filter lets
		// hover swap the mesh.
		b.gameObject.layer = LayerMask.NameToLayer("MGUI");
		b.gameObject.AddComponent<BoxCollider>();
		b.gameObject.AddComponent<MeshFilter>().sharedMesh = new Mesh();
		b.gameObject.AddComponent<MeshRenderer>();
		b.transform.position = new Vector3(x, 0, 6);
		return b;
	}

	static SceneSelectLevel Shelf(out Camera cam)
	{
		// Marked as shown, so the history dialog does not hold back the buttons.
		Profile.SetBool(Profile.Keys.FirstShowHistorySelectLevel, true);
		Common();
		cam = GuiCamera(true);
		var shelf = Add<SceneSelectLevel>();
		shelf.buttons = new[] { Part<Button>(), Part<Button>() };
		shelf.levelTextures = Sprites(41);
		shelf.buttonsBooks = Enumerable.Range(0, 4).Select(i =>
		{
			// Books stand at x = -2, -0.5, 1 and 2.5.
			var b = MeshButton<SLBookButton>(i * 1.5f - 2f);
			b.ButtonID = i;
			b.bookTransform = b.transform;
			return (MGUIButton)On(b);
		}).ToArray();
		return On(shelf);
	}

	[Fact]
	public void BookshelfClickOnABookSelectsItsLevelAndPlaysItOrGoesBackToBonus()
	{
		Finish(2);
		// A score of 120 stored at index 1, which is level 2.
		Profile.SetLineInt(Profile.Keys.LevelScores, 1, 120, Profile.MAX_LEVEL);
		SceneSelectLevel shelf = Shelf(out Camera cam);
		Host.Frame();
		var books = shelf.buttonsBooks.Cast<SLBookButton>().ToArray();
		Assert.Equal(new[] { books[0].matEndLevel, books[2].matNotEndLevel, books[3].matCloseLevel },
			new[] { 0, 2, 3 }.Select(i => books[i].GetComponent<Renderer>().sharedMaterial));
		Assert.True(books[2].metka.enabled);

		Click(cam, books[1]);
		Host.Run(0.5f);
		// GetSelectBook counts from 1: books[1] is level 2.
		Assert.Equal(2, shelf.GetSelectBook);
		Assert.Equal("Level 2", shelf.levelNomber.text);
		Assert.Equal(Localization.GetText("LEVEL-PASSED"), shelf.levelTextEnd.text);
		Assert.Equal(Localization.GetText("LEVEL-TOTAL") + " 120", shelf.levelScores.text);
		// The mark moves from the open book to the selected one.
		Assert.True(books[1].metka.enabled && !books[2].metka.enabled);
		Assert.True(books[1].transform.position.z > 6.005f); // slid out
		shelf.ClickPlay();
		// Once Play starts the switch, further book clicks are ignored.
		Click(cam, books[0]); // blocked once a switch starts
		Host.Run(0.2f);
		Assert.Equal(2, shelf.GetSelectBook);
		Assert.True(RunTo("Loading"));
		Assert.Equal("Level2", Loading.Level);

		shelf = Shelf(out cam);
		Host.Frame();
		// With level 1 ended, Back goes to the bonus scene; after clearing that below, it goes to
		// the menu.
		shelf.ClickBack();
		Assert.True(RunTo(Scenes.NameBonus));

		Profile.SetLineBool(Profile.Keys.LevelEnd, 0, false, Profile.MAX_LEVEL);
		shelf = Shelf(out cam);
		Host.Frame();
		shelf.ClickBack();
		Assert.True(RunTo(Scenes.NameMenu));
	}

	[Fact]
	public void HoverOnAMeshButtonShowsItsDescriptionAfterItsDelay()
	{
		Camera cam = GuiCamera(true);
		var desc = Add<MGUIDescriptionElement>();
		desc.gameObject.AddComponent<MeshFilter>();
		var shown = desc.gameObject.AddComponent<MeshRenderer>();
		shown.enabled = false;
		desc.pauseToShow = 0.5f;
		On(desc);
		var b = MeshButton<MGUIButton>(0);
		b.effectOnButton = new Mesh();
		b.description = desc;
		b.isEffectScaleOnButton = true;
		b.effectScaleOnButton = Vector3.one;
		b.effectScaleSpeedOnButton = 10f;
		var panel = Add<MGUIElement>();
		// The panel starts hidden, so the child button's renderer stays off until ShowChildrens.
		panel.startShow = false;
		b.transform.SetParent(panel.transform);
		On(b);
		On(panel);
		Assert.False(b.GetComponent<Renderer>().enabled);
		panel.ShowChildrens = true;
		Assert.True(b.GetComponent<Renderer>().enabled);
		Host.Frame();
		Input.SetMousePosition(cam.WorldToScreenPoint(b.transform.position));
		Host.Run(0.3f);
		// After 0.3 s of hover the mesh is swapped and the button scales up, but 0.5 s has not
		// passed, so no description yet.
		Assert.Same(b.effectOnButton, b.GetComponent<MeshFilter>().sharedMesh);
		Assert.True(b.transform.localScale.x > 1.8f);
		Assert.False(shown.enabled);
		Vector3 on = Input.mousePosition;
		Input.SetMousePosition(Vector3.zero); // a hover that ends early does not count toward the next
		Host.Run(0.1f);
		Input.SetMousePosition(on);
		// The hover restarted after leaving, so 0.3 s is not enough; 0.6 s of unbroken hover is
		// past the 0.5 s pause.
		Host.Run(0.3f);
		Assert.False(shown.enabled);
		Host.Run(0.3f);
		Assert.True(shown.enabled);
		Input.SetMousePosition(Vector3.zero);
		// Leaving hides the description, restores the mesh and shrinks the button.
		Host.Run(0.1f);
		Assert.False(shown.enabled);
		Assert.NotSame(b.effectOnButton, b.GetComponent<MeshFilter>().sharedMesh);
		Assert.True(b.transform.localScale.x < 1.7f);
	}

	[Fact]
	public void ABlockedButtonHidesIgnoresHoverAndRaisesOnlyItsOverBlockEvent()
	{
		Camera cam = GuiCamera(true);
		var b = MeshButton<MGUIButton>(0);
		b.blockButton = true;
		// With Hide, a blocked button's renderer is off.
		b.blockEffect = MGUIButton.BlockEffect.Hide;
		b.effectOnButton = new Mesh();
		var log = new List<string>();
		b.eventPushOnButton += x => log.Add("push");
		b.eventPushOnButtonOverBlock += x => log.Add("over");
		On(b);
		Host.Frame();
		Assert.False(b.GetComponent<Renderer>().enabled);
		Click(cam, b);
		// A click on a blocked button raises only the over-block event, and there is no hover mesh
		// swap.
		Assert.Equal(new[] { "over" }, log);
		Assert.NotSame(b.effectOnButton, b.GetComponent<MeshFilter>().sharedMesh);
		b.BlockButton = false;
		Assert.True(b.GetComponent<Renderer>().enabled);
		Click(cam, b);
		// Once unblocked, a click logs push and then over.
		Assert.Equal(new[] { "over", "push", "over" }, log);
	}
}
