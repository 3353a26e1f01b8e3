/*
 * Builds single scene controllers by hand to check scene switching through the fade and the
 * Loading screen, music and sound playback, the history dialogue, the demo and thanks screens, and
 * the animated menu sky. Components come from Add and are switched on with Awake once their fields
 * are set, so their start-up code sees a complete setup. Private statics that outlive a scene are
 * reset by reflection before use. Host and RunTo advance simulated time, and the asserts check
 * what a given number of seconds has produced.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SceneTests : TestBase
{
	static string Active => SceneManager.GetActiveScene().name;

	/// <summary>
	/// Activating the object lets the component's start-up code run; the component is returned for
	/// chaining.
	/// </summary>
	static T Awake<T>(T c) where T : Component
	{
		c.gameObject.SetActive(true);
		return c;
	}

	[Fact]
	public void ASwitchThroughLoadingShowsTheLogoFonThenLoadsTheNamedScene()
	{
		// Loading shows fons[0] only on the game's first loading screen (a private static); this
		// test is a first start.
		typeof(Loading).GetField("firstLoading", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
		// The Loading scene's controller, with two fons, is built in the sceneLoaded hook when
		// that scene arrives.
		Loading loading = null;
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (scene.name == "Loading") loading = NewLoading(fons: 2);
		};
		SceneManager.SetActiveSceneName(Scenes.NameMenu);
		NewLocalization();
		// The fade covers the scene at start and is gone after a second.
		ScreenFade fade = NewFade(true);
		Host.Run(1f);
		Assert.False(fade.uiImage.gameObject.activeSelf);

		// Fading out: after 0.4 s the image is up but the scene is still the menu, and the Loading
		// scene follows within a second.
		ScreenFade.SwitchScene("Level3");
		Host.Run(0.4f);
		Assert.True(fade.uiImage.gameObject.activeSelf);
		Assert.Equal(Scenes.NameMenu, Active);
		Assert.True(RunTo("Loading", 1f));
		Host.Run(0.9f);
		// On this first loading only fons[0] is shown, the text begins with "Loading.", and the
		// named level loads afterwards.
		Assert.True(loading.fons[0].activeSelf);
		Assert.False(loading.fons[1].activeSelf);
		Assert.StartsWith("Loading.", loading.text.text);
		Assert.True(RunTo("Level3"));
	}

	[Fact]
	public void ASwitchWhilePausedCompletesUnpausedAndASecondRequestIsIgnored()
	{
		SceneManager.SetActiveSceneName(Scenes.NameSelectLevel);
		Awake(Add<TimePause>());
		NewFade();
		Host.Frame();
		// Paused time does not stop the switch; the QuitGame call right after it is ignored
		// because a switch is already running.
		TimePause.Pause = true;
		ScreenFade.SwitchScene(Scenes.NameMenu, false);
		ScreenFade.QuitGame();
		Assert.True(RunTo(Scenes.NameMenu, 1f));
		// The switch leaves time unpaused.
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Application.QuitCalled);

		// A fresh fade in the new scene accepts QuitGame again and quits after about a second.
		NewFade();
		Host.Frame();
		ScreenFade.QuitGame();
		Host.Run(0.9f);
		Assert.False(Application.QuitCalled);
		Host.Run(0.2f);
		Assert.True(Application.QuitCalled);
	}

	[Fact]
	public void MusicFadesInToTheStoredVolumeAndSurvivesASceneChange()
	{
		// Music fades in from silence: between 0.1 and 0.4 after 0.3 s, at the stored 0.6 by 0.8
		// s.
		Profile.SetFloat(Profile.Keys.VolumeMusic, 0.6f);
		ControllerMusic menu = Add<ControllerMusic>();
		menu.clipMenu = new AudioClip { name = "menu", length = 30f };
		Awake(menu);
		Host.Run(0.3f);
		AudioSource source = Object.FindObjectOfType<Music>().GetComponent<AudioSource>();
		Assert.True(source.isPlaying);
		Assert.InRange(source.volume, 0.1f, 0.4f);
		Host.Run(0.5f);
		Assert.Equal(0.6f, source.volume);

		// After another scene loads, the same source keeps playing the menu clip at the stored
		// volume.
		SceneManager.LoadScene(Scenes.NameMenu);
		Host.Run(1f);
		Assert.True(source != null && source.isPlaying);
		Assert.Equal("menu", source.clip.name);
		Assert.Equal(0.6f, source.volume);
	}

	[Fact]
	public void AGameplayThemePlaysItsClipThenSlowOrSilenceWithAmbienceAndWinReplacesIt()
	{
		Profile.SetFloat(Profile.Keys.VolumeMusic, 0.5f);
		ControllerMusic level = Add<ControllerMusic>();
		level.theme = ControllerMusic.MusicTheme.GamePlayWinter;
		// The 1 s gameplay clip is short so that, within 2.5 s, it gives way to the slow clip or
		// to silence.
		level.clipGamePlayWinter = new AudioClip { name = "winter", length = 1f };
		level.clipSlow = new AudioClip { name = "slow", length = 1f };
		level.clipWin = new AudioClip { name = "win", length = 5f };
		level.clipAmbienceWinter = new AudioClip { name = "wind", length = 10f };
		Awake(level);
		Host.Run(0.5f);
		AudioSource music = Object.FindObjectOfType<Music>().GetComponent<AudioSource>();
		AudioSource ambience = Object.FindObjectOfType<MusicAmbience>().GetComponent<AudioSource>();
		Assert.Equal("winter", music.clip.name);
		// The ambience plays at the stored music volume.
		Assert.Equal(0.5f, ambience.volume);
		Assert.True(ambience.isPlaying);

		Assert.True(Host.RunUntil(() => music.clip.name == "slow" || music.volume == 0f, 2.5f));

		// Win replaces the current clip with the win clip at the stored volume.
		ControllerMusic.Win();
		Host.Run(1f);
		Assert.Equal("win", music.clip.name);
		Assert.Equal(0.5f, music.volume);
	}

	[Fact]
	public void SoundPlaysAtTheStoredVolumeSkipsQuickRepeatsAndIsSilentUnder003()
	{
		// Sound reads the stored volume once a session (a private static, -99 until read).
		FieldInfo volume = typeof(Sound).GetField("volume", BindingFlags.NonPublic | BindingFlags.Static);
		volume.SetValue(null, -99f);
		// After the reset, Sound reads the stored 0.4.
		Profile.SetFloat(Profile.Keys.VolumeSound, 0.4f);
		ControllerSound sounds = Add<ControllerSound>();
		sounds.soundBase = new[] { new AudioClip { name = "cash" } };
		Awake(sounds);
		AudioClip click = new AudioClip { name = "click" };
		Sound.Play(SoundBase.Cash);
		Host.Frame();
		AudioSource source = Object.FindObjectOfType<Sound>().GetComponent<AudioSource>();
		Assert.Equal(0.4f, source.volume);
		// Three play calls so far give two one-shots, so one call was dropped as too quick; after
		// 0.04 s Cash plays again and is the last clip.
		Sound.Play(SoundBase.Cash);
		Sound.Play(click);
		Assert.Equal(2, source.OneShotCount);
		Host.Run(0.04f);
		Sound.Play(SoundBase.Cash);
		Assert.Equal(3, source.OneShotCount);
		Assert.Same(sounds.soundBase[0], source.LastOneShot);

		// A volume of 0.02, below 0.03, silences playback: the click adds no one-shot.
		Sound.SetVolume = 0.02f;
		Host.Run(0.1f);
		Sound.Play(click);
		Assert.Equal(3, source.OneShotCount);
		// Reset again so the volume read here does not carry into other tests.
		volume.SetValue(null, -99f);
	}

	/// <summary>The dialogue scene's controller with its faces, panels and buttons, still inactive.</summary>
	static HistoryDialogController NewDialog()
	{
		// Everything is built inactive; faces and panels use index 0 for the right side and 1 for
		// the left, and there are 11 face meshes.
		SceneManager.SetActiveSceneName(Scenes.NameHistory);
		NewLocalization();
		NewFade();
		HistoryDialogController dialog = Add<HistoryDialogController>();
		Transform t = dialog.transform;
		GameObject[] faces = { Inactive("FaceR", t), Inactive("FaceL", t) };
		dialog.face = faces.Select(f => (Renderer)f.AddComponent<MeshRenderer>()).ToArray();
		dialog.faceTr = faces.Select(f => f.transform).ToArray();
		dialog.faceMeshFilter = faces.Select(f => f.AddComponent<MeshFilter>()).ToArray();
		dialog.meshesFaces = Enumerable.Range(0, 11).Select(i => new Mesh()).ToArray();
		dialog.dialogPanel = new[] { Inactive("PanelR", t), Inactive("PanelL", t) };
		dialog.dialogText = dialog.dialogPanel.Select(p => NewText("Text", p.transform)).ToArray();
		dialog.dialogName = dialog.dialogPanel.Select(p => NewText("Name", p.transform)).ToArray();
		dialog.dialogClickToCon = dialog.dialogPanel.Select(p => NewText("Click", p.transform)).ToArray();
		dialog.buttonSkip = Inactive("Skip", t).AddComponent<Button>();
		dialog.buttonExitToMenu = Inactive("Exit", t).AddComponent<Button>();
		dialog.butSkip = NewText("SkipText", t);
		dialog.butExitTo = NewText("ExitText", t);
		return dialog;
	}

	[Fact]
	public void AThreeFrameDialogueShowsBothPanelsAdvancesAndLoadsItsNextScene()
	{
		HistoryDialogController dialog = NewDialog();
		Transform t = dialog.transform;
		// Three frames chained through nextFrame: the director on the right, then the worker on
		// the left after a keypress, then a last frame that loads the level selection.
		HistoryDialogFrame[] frames = Enumerable.Range(0, 3).Select(i => Add<HistoryDialogFrame>("Frame" + i, t)).ToArray();
		frames[0].firstFrame = frames[0].showTextFon = true;
		frames[0].face = Faces.Director;
		frames[0].facePos = UICharactersPosition.Right;
		frames[0].textTag = "END_T";
		frames[1].face = Faces.Worker;
		frames[1].facePos = UICharactersPosition.Left;
		frames[1].textTag = "LOADING";
		frames[1].timerToNext = 0.5f;
		frames[2].loadNextScene = Scenes.NameSelectLevel;
		frames[2].timerToNext = 0.1f;
		frames[0].nextFrame = frames[1];
		frames[1].nextFrame = frames[2];
		Awake(dialog);
		foreach (HistoryDialogFrame f in frames) Awake(f);

		Host.Frame();
		Assert.True(dialog.dialogPanel[0].activeSelf && dialog.dialogPanel[1].activeSelf);
		Assert.True(dialog.buttonSkip.gameObject.activeSelf);
		Assert.True(dialog.face[0].enabled);
		Assert.Equal("Thank you for playing!", dialog.dialogText[0].text);
		Assert.Equal(Localization.GetText("NAMEDIRECTOR"), dialog.dialogName[0].text);
		// Holding Space: after 0.5 s the left panel is still empty, and by 1.1 s it shows the
		// worker's line.
		Input.SetKey(KeyCode.Space, true);
		Host.Run(0.5f);
		Assert.Equal("", dialog.dialogText[1].text);
		Host.Run(0.6f);
		Input.SetKey(KeyCode.Space, false);
		Assert.Equal("Loading", dialog.dialogText[1].text);
		Assert.Equal(Localization.GetText("NAMEWORKER"), dialog.dialogName[1].text);
		Assert.True(dialog.face[1].enabled);

		// The dialogue ends within a second, hiding panels and faces, and the last frame's scene
		// loads.
		Assert.True(Host.RunUntil(() => !dialog.isPlaying, 1f));
		Assert.False(dialog.dialogPanel[0].activeSelf || dialog.dialogPanel[1].activeSelf || dialog.face[0].enabled);
		Assert.True(RunTo(Scenes.NameSelectLevel, 1f));
	}

	[Fact]
	public void SkipEndsTheDialogueHereOrLoadsTheSkipScene()
	{
		HistoryDialogController dialog = NewDialog();
		// Without loadScaneOnSkip, Skip ends the dialogue and the history scene stays.
		Awake(dialog);
		Host.Frame();
		dialog.Skip();
		Assert.False(dialog.isPlaying);
		Host.Run(1f);
		Assert.Equal(Scenes.NameHistory, Active);

		// A second dialogue, in a reloaded history scene, has loadScaneOnSkip set, so Skip loads
		// that scene.
		SceneManager.LoadScene(Scenes.NameHistory);
		Host.Frame();
		dialog = NewDialog();
		dialog.loadScaneOnSkip = Scenes.NameClicker;
		Awake(dialog);
		Host.Frame();
		dialog.Skip();
		Assert.True(RunTo(Scenes.NameClicker, 1f));
	}

	[Fact]
	public void TheDemoScreenLabelsItsButtonsAndBackReturnsToMenu()
	{
		SceneManager.SetActiveSceneName(Scenes.NameDemoSpecialScreen);
		NewLocalization();
		NewFade();
		SceneDemoSpecialScreen demo = Add<SceneDemoSpecialScreen>();
		demo.textFeatures = Enumerable.Range(0, 6).Select(i => NewText("F" + i, demo.transform)).ToArray();
		demo.textBut = Enumerable.Range(0, 3).Select(i => NewText("B" + i, demo.transform)).ToArray();
		MacAppStoreBlock store = demo.gameObject.AddComponent<MacAppStoreBlock>();
		Awake(demo);
		Host.Frame();
		// Features and buttons get localized texts, and none of them is "****".
		Assert.Equal(Localization.GetText("Features6"), demo.textFeatures[5].text);
		Assert.Equal(Localization.GetText("BACK"), demo.textBut[2].text);
		Assert.DoesNotContain("****", demo.textFeatures.Concat(demo.textBut).Select(x => x.text));

		// Buying opens exactly one URL; Back returns to the menu.
		store.ClickBuyMacStore();
		Assert.Single(Application.OpenedUrls);
		demo.Back();
		Assert.True(RunTo(Scenes.NameMenu, 1f));
	}

	[Fact]
	public void TheThanksScreenIgnoresKeysForTwoSecondsThenGoesToBonusThroughLoading()
	{
		SceneManager.SetActiveSceneName(Scenes.NameFinalThanks);
		NewLocalization();
		NewFade();
		SFinalThanks thanks = Add<SFinalThanks>();
		thanks.text = NewText("Text", thanks.transform);
		Awake(thanks);
		// Holding Space for 1.9 s changes nothing, and the text is already set.
		Input.SetKey(KeyCode.Space, true);
		Host.Run(1.9f);
		Assert.Equal("Thank you for playing!", thanks.text.text);
		Input.SetKey(KeyCode.Space, false);
		Host.Run(2f);
		// Two more seconds pass without any fade starting.
		Assert.False(ScreenFade.Playing);

		// Larger steps for a long wait: Loading is reached between 10 and 11 s, bound for the
		// bonus scene.
		Host.Step = 0.1f;
		Assert.True(RunTo("Loading", 7f));
		Assert.InRange(Time.time, 10f, 11f);
		Assert.Equal(Scenes.NameBonus, Loading.Level);
	}

	[Fact]
	public void TheMenuSkyFillsWithDriftingCloudsEyesBlinkAndTheTrainRuns()
	{
		GameObject cloud = Prefab("Cloud");
		// Clouds start at scale 5 so that shrinking can be checked.
		cloud.transform.localScale = new Vector3(5f, 5f, 5f);
		cloud.AddComponent<MeshRenderer>().sharedMaterial = new Material();
		cloud.GetComponent<MeshRenderer>().sharedMaterial.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.5f, 1f));
		cloud.AddComponent<MeshFilter>();
		cloud.AddComponent<SceneMenuCloud>().meshes = new[] { new Mesh() };
		SceneMenuCloudCreator creator = Add<SceneMenuCloudCreator>();
		creator.prefCloud = cloud;
		SceneMenuEyes eyes = Add<SceneMenuEyes>();
		eyes._render = eyes.gameObject.AddComponent<MeshRenderer>();
		SceneMenuTrain train = Add<SceneMenuTrain>();
		Awake(creator);
		Awake(eyes);
		Awake(train);

		// The first frame fills the sky with 10 clouds; two more appear within 1.1 s, and the
		// clouds drift right and down while shrinking.
		Host.Frame();
		SceneMenuCloud[] clouds = Object.FindObjectsOfType<SceneMenuCloud>();
		Assert.Equal(10, clouds.Length);
		Vector3 start = clouds[0].transform.position;
		Host.Run(1.1f);
		Assert.Equal(12, Object.FindObjectsOfType<SceneMenuCloud>().Length);
		Assert.True(clouds[0].transform.position.x > start.x && clouds[0].transform.position.y < start.y);
		Assert.True(clouds[0].transform.localScale.x < 5f);

		// With finer steps, the eyes close within 4.1 s and reopen within 0.2 s; the train moves
		// left of 0 within 16 s and returns to exactly 0 within 8 s.
		Host.Step = 0.05f;
		Assert.True(Host.RunUntil(() => !eyes._render.enabled, 4.1f));
		Assert.True(Host.RunUntil(() => eyes._render.enabled, 0.2f));
		Assert.True(Host.RunUntil(() => train.transform.localPosition.x < 0f, 16f));
		Assert.True(Host.RunUntil(() => train.transform.localPosition.x == 0f, 8f));
	}
}
