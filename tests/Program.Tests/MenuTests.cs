/*
 * Rebuilds the menu scene from parts and presses its buttons to check the labels and the profile,
 * options, records, mode, play and exit panels. Menu wires a UIPanelLoader to the prefabs from
 * Panels and activates SceneMenuUI. Open presses a button, runs a frame and fetches the panel the
 * loader created, so Menu must run before Open. Tests that leave the scene call Menu again to
 * rebuild it. Results are read from the panels, the Profile and PlayerPrefs stores, and the Screen
 * and audio objects.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : TestBase
{
	SceneMenuUI menu;
	UIPanelLoader loader;

	/// <summary>
	/// xUnit creates a new instance for each test, so this reset runs before every test.
	/// </summary>
	public MenuTests()
	{
		// UIPanel keeps "a panel is shown" in a private static that nothing resets between scenes.
		typeof(UIPanel).GetField("showing", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	/// <summary>
	/// Builds the six panel prefabs with the child parts their fields expect: a resolution text,
	/// sliders and a toggle for options; ten inputs, remove buttons and select lines for profiles;
	/// ten name and number texts for records; the two mode toggles.
	/// </summary>
	static GameObject[] Panels()
	{
		UIPanelOptions o = Prefab<UIPanelOptions>(8);
		o.textResolution = Part<Text>(o.transform);
		o.clip = new AudioClip { name = "click" };
		o.sliderVollumeMusic = Part<Slider>(o.transform);
		o.sliderVollumeSound = Part<Slider>(o.transform);
		o.toggleFullScreen = Part<Toggle>(o.transform);
		UIPanelProfiie p = Prefab<UIPanelProfiie>(2);
		p.inputs = Parts<InputField>(10, p.transform);
		// Each profile input needs a Text placeholder, which shows the create-player prompt.
		foreach (InputField f in p.inputs) f.placeholder = Part<Text>(f.transform);
		p.butsRemove = Parts<Button>(10, p.transform);
		p.selectLines = Parts<Image>(10, p.transform);
		UIPanelRecords r = Prefab<UIPanelRecords>(2);
		r.uiNames = Parts<Text>(10, r.transform);
		r.uiNums = Parts<Text>(10, r.transform);
		UIPanelSelectMode m = Prefab<UIPanelSelectMode>(7);
		m.toggleMulticlick = Part<Toggle>(m.transform);
		m.toggleNoTime = Part<Toggle>(m.transform);
		return new[] { o.gameObject, p.gameObject, Prefab<UIPanelDeletePlayer>(4).gameObject, r.gameObject, m.gameObject, Prefab<UIPanelExitGame>(3).gameObject };
	}

	/// <summary>The menu scene: Localization, TimePause, ScreenFade, the panel loader and SceneMenuUI.</summary>
	void Menu(bool ourGames = false)
	{
		// The loader and menu fields are replaced on each call, so a test can rebuild the menu
		// after a scene change.
		SceneManager.SetActiveSceneName(Scenes.NameMenu);
		NewLocalization();
		Add<TimePause>().gameObject.SetActive(true);
		NewFade();
		loader = Add<UIPanelLoader>();
		// Listed in the same order as the objects Panels returns.
		loader.panelsTip = new[] { UIPanels.Options, UIPanels.Profile, UIPanels.ProfileRemove, UIPanels.Scores, UIPanels.SelectGameMode, UIPanels.QuestionExit };
		loader.panels = Panels();
		loader.gameObject.SetActive(true);
		menu = Add<SceneMenuUI>();
		Transform t = menu.transform;
		menu.texts = Parts<Text>(10, t);
		menu.buttons = Part<RectTransform>(t, "Buttons");
		GameObject[] b = Enumerable.Range(0, 5).Select(i => Part<Transform>(t, "but" + i).gameObject).ToArray();
		(menu.butSelLang, menu.butOurGames, menu.butBuyNow, menu.butAvInMac, menu.icoFree) = (b[0], b[1], b[2], b[3], b[4]);
		// Decides whether the our-games button is shown.
		menu.macButOurGames = ourGames;
		menu.gameObject.SetActive(true);
		// One frame lets the menu's start-up code fill its texts and buttons.
		Host.Frame();
	}

	/// <summary>Clicks a menu button as the scene's Button would and returns the panel it shows, started.</summary>
	T Open<T>(Action click) where T : UIPanel
	{
		// The frame lets the loader create the panel under itself before it is looked up.
		click();
		Host.Frame();
		return loader.GetComponentInChildren<T>();
	}

	[Fact]
	public void MenuLabelsItsButtonsWelcomesTheFirstPlayerAndMakesRoomForAPanel()
	{
		Menu(ourGames: true);
		Assert.Equal(new[] { "Play", "Options", "Select player", "Select mode", "High scores", "Exit", "Welcome, Player!", "Select language", "Our games", "Buy now" },
			menu.texts.Select(x => x.text));
		// Player 0 is named Player, as the welcome line shows.
		Assert.Equal("Player", Profile.GetName(0));
		Assert.Equal(new[] { false, true, false, false, false },
			new[] { menu.butSelLang, menu.butOurGames, menu.butBuyNow, menu.butAvInMac, menu.icoFree }.Select(g => g.activeSelf));

		// A shown panel is parented to the loader; after a second the button column has slid below
		// -490, and Escape closes the panel and brings the column back near 0.
		UIPanelOptions panel = Open<UIPanelOptions>(menu.ClickOptions);
		Assert.Same(loader.transform, panel.transform.parent);
		Assert.Equal("Options", panel.texts[0].text);
		Host.Run(1f);
		Assert.True(menu.buttons.localPosition.y < -490f);
		Key(KeyCode.Escape);
		Host.Run(0.5f);
		Assert.False(panel.gameObject.activeSelf);
		Assert.InRange(menu.buttons.localPosition.y, -1f, 0f);
	}

	[Fact]
	public void ProfilesAreCreatedRenamedSelectedAndDeleted()
	{
		Menu();
		UIPanelProfiie p = Open<UIPanelProfiie>(menu.ClickSelectPlayer);
		Assert.Equal("Create player", ((Text)p.inputs[5].placeholder).text);
		// Typing into empty slot 1 and confirming creates that player and makes it active; editing
		// slot 0 renames it and selects it.
		p.inputs[1].text = "Bob";
		p.ChangeValue(1);
		Assert.Equal(1, Profile.ActiveProfile);
		p.inputs[0].text = "Ann";
		p.ChangeValue(0);
		Assert.Equal(0, Profile.ActiveProfile);
		// A name already taken creates no player 2, though the selection line moves to that slot.
		p.inputs[2].text = "Ann";
		p.ChangeValue(2);
		Assert.False(Profile.PlayerIs(2));
		Assert.True(p.selectLines[2].enabled && !p.selectLines[0].enabled);

		// Selecting changes the active profile at once, but the welcome line changes only after
		// Apply.
		p.ClickButtomSelect(1);
		Assert.Equal(new[] { "Ann", "Bob", "" }, p.inputs.Take(3).Select(f => f.text));
		Assert.Equal(1, Profile.ActiveProfile);
		p.ClickOnAPPLY();
		Assert.Equal("Welcome, Bob!", menu.texts[6].text);

		p = Open<UIPanelProfiie>(menu.ClickSelectPlayer);
		// Remove opens the delete confirmation naming the player; Yes deletes it and the list
		// closes the gap.
		p.ClickButtomRemove(1);
		Host.Frame();
		UIPanelDeletePlayer ask = loader.GetComponentInChildren<UIPanelDeletePlayer>();
		Assert.Equal(new[] { "Delete player profile?", "Bob" }, ask.texts.Take(2).Select(x => x.text));
		ask.ClickOnYes();
		Host.Frame();
		p = loader.GetComponentInChildren<UIPanelProfiie>();
		Assert.Equal(new[] { "Ann", "" }, p.inputs.Take(2).Select(f => f.text));
		// With one player left, its remove button is disabled.
		Assert.False(Profile.PlayerIs(1) || p.butsRemove[0].interactable);
		Key(KeyCode.Escape);
		// Escape closes the panel and the welcome falls back to the remaining player.
		Assert.Equal("Welcome, Ann!", menu.texts[6].text);
	}

	[Fact]
	public void ACheatcodeProfileOpensEveryLevel()
	{
		Menu();
		Assert.False(Profile.GetLineBool(Profile.Keys.LevelOpen)[49]);
		UIPanelProfiie p = Open<UIPanelProfiie>(menu.ClickSelectPlayer);
		// Naming a profile with the cheat code creates it, selects it and opens every level,
		// including the closed level 49.
		p.inputs[3].text = Profile.CHEATCODE;
		p.ChangeValue(3);
		Assert.Equal(3, Profile.ActiveProfile);
		Assert.True(Profile.GetLineBool(Profile.Keys.LevelOpen).All(open => open));
	}

	[Fact]
	public void OptionsApplyResolutionModeAndVolumesAndCancelRestoresThem()
	{
		Menu();
		UIPanelOptions o = Open<UIPanelOptions>(menu.ClickOptions);
		Assert.Equal("1920x1080", o.textResolution.text);
		// Sliders apply at once: the music volume reaches both Music and the ambience source, and
		// the sound volume is used to play the panel's click clip.
		o.sliderVollumeMusic.value = 0.4f;
		o.ClickVollumeMusic();
		o.sliderVollumeSound.value = 0.6f;
		o.ClickVollumeSound();
		Assert.Equal(0.4f, Music.GetMusic().levelVolume);
		Assert.Equal(0.4f, MusicAmbience.Instance.GetComponent<AudioSource>().volume);
		AudioSource sound = GameObject.Find("Sound").GetComponent<AudioSource>();
		Assert.Equal((0.6f, o.clip), (sound.volume, sound.LastOneShot));
		// Resolution 0 is 1280x1024 here; Apply sets it full screen and stores the width together
		// with both volumes.
		o.ClickResolution(0);
		o.ClickOnAPPLY();
		Assert.Equal((1280, 1024, true), (Screen.width, Screen.height, Screen.fullScreen));
		Assert.Equal((1280, 0.4f, 0.6f), (Profile.GetInt(Profile.Keys.ResolutionWidth), Profile.GetFloat(Profile.Keys.VolumeMusic), Profile.GetFloat(Profile.Keys.VolumeSound)));

		o = Open<UIPanelOptions>(menu.ClickOptions);
		Assert.Equal("1280x1024", o.textResolution.text);
		o.toggleFullScreen.isOn = false;
		// Switching to windowed mode gives 800x600 and keeps the full-screen size in its own keys.
		o.ChickPointWinMode();
		o.ClickOnAPPLY();
		Assert.Equal((800, 600, false), (Screen.width, Screen.height, Screen.fullScreen));
		Assert.Equal((800, 600, 1280, 1024, false), (Profile.GetInt(Profile.Keys.ResolutionWidth), Profile.GetInt(Profile.Keys.ResolutionHeight),
			Profile.GetInt(Profile.Keys.ResolutionWidthInFullScreen), Profile.GetInt(Profile.Keys.ResolutionHeightInFullScreen), Profile.GetBool(Profile.Keys.FullScreen)));

		o = Open<UIPanelOptions>(menu.ClickOptions);
		o.toggleFullScreen.isOn = true;
		o.ChickPointWinMode();
		// Back in full screen, resolution 1 restores 1280x1024.
		o.ClickResolution(1);
		o.ClickOnAPPLY();
		Assert.Equal((1280, 1024, true), (Screen.width, Screen.height, Screen.fullScreen));

		o = Open<UIPanelOptions>(menu.ClickOptions);
		o.sliderVollumeMusic.value = 0.1f;
		o.ClickVollumeMusic();
		// Cancel undoes a live slider change: Music, the ambience source and the stored value stay
		// at 0.4.
		o.ClickOnCANSEL();
		Assert.Equal(0.4f, Music.GetMusic().levelVolume);
		Assert.Equal(0.4f, MusicAmbience.Instance.GetComponent<AudioSource>().volume);
		Assert.Equal(0.4f, Profile.GetFloat(Profile.Keys.VolumeMusic));
	}

	[Fact]
	public void RecordsShowTheBestTenOfDefaultsAndProfiles()
	{
		Menu();
		// 28000 is stored for profile 0; creating Bob makes Bob active, so 50000 goes to Bob.
		Profile.SetInt(Profile.Keys.PlayerScores, 28000);
		Profile.CreatePlayer("Bob", 4);
		Profile.SetInt(Profile.Keys.PlayerScores, 50000);
		UIPanelRecords r = Open<UIPanelRecords>(menu.ClickRecords);
		// Profiles are merged with the default names and sorted by score, highest first; only ten
		// rows are shown, down to 6000.
		Assert.Equal(new[] { "Bob", "Jack", "Emily", "Player", "Oliver", "Sophie", "Harry", "Grace", "Thomas", "Lucy" }, r.uiNames.Select(x => x.text));
		Assert.Equal(new[] { "50000", "33000", "30000", "28000", "26000" }, r.uiNums.Take(5).Select(x => x.text));
		Assert.Equal("6000", r.uiNums[9].text);
	}

	[Fact]
	public void GameModeIsStoredForTheActiveProfile()
	{
		Menu();
		UIPanelSelectMode m = Open<UIPanelSelectMode>(menu.ClickSelectMode);
		// Defaults are multiclick on and no-time off.
		Assert.True(m.toggleMulticlick.isOn && !m.toggleNoTime.isOn);
		m.toggleMulticlick.isOn = false;
		m.ChickPointMulticlick();
		m.toggleNoTime.isOn = true;
		m.ChickPointNoTime();
		m.ClickOnAPPLY();
		// Values are stored under keys prefixed with the active profile's index 0, and Apply
		// records that the mode panel has been opened.
		Assert.Equal((1, 0, 1), (PlayerPrefs.GetInt("0#GameModeNoTime"), PlayerPrefs.GetInt("0#GameModeMulticlick"), PlayerPrefs.GetInt("0#GameModeFirstOpenPanel")));
		Assert.False(m.gameObject.activeSelf || UIPanel.IsShow);
		// Opened from Select mode, Apply does not leave the menu.
		Host.Run(1f);
		Assert.Equal(Scenes.NameMenu, SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void PlayAsksTheGameModeOnceThenShowsTheHistoryOnceThenSelectsALevel()
	{
		Menu();
		// The first Play opens the mode panel with paramID 1; Apply leads to the history scene and
		// records that it was shown.
		UIPanelSelectMode m = Open<UIPanelSelectMode>(menu.ClickPlay);
		Assert.Equal(1, m.paramID);
		m.ClickOnAPPLY();
		Assert.True(RunTo(Scenes.NameHistory));
		Assert.True(Profile.GetBool(Profile.Keys.FirstShowHistory));

		// With both flags now set, Play opens no panel and goes straight to level selection.
		Menu();
		menu.ClickPlay();
		Assert.Null(loader.GetComponentInChildren<UIPanel>());
		Assert.True(RunTo(Scenes.NameSelectLevel));
	}

	[Fact]
	public void ExitAsksAndYesQuitsAfterASecondOfFade()
	{
		Menu();
		UIPanelExitGame q = Open<UIPanelExitGame>(menu.ClickExit);
		Assert.Equal("Exit the game?", q.texts[0].text);
		// No closes the question and clears the shown-panel state.
		q.ClickOnNo();
		Assert.False(q.gameObject.activeSelf || UIPanel.IsShow);

		q = Open<UIPanelExitGame>(menu.ClickExit);
		q.ClickOnYes();
		// Yes quits only after the one-second fade, not at 0.9 s but by 1.1 s, and the scene is
		// not changed.
		Host.Run(0.9f);
		Assert.False(Application.QuitCalled);
		Host.Run(0.2f);
		Assert.True(Application.QuitCalled);
		Assert.Equal(Scenes.NameMenu, SceneManager.GetActiveScene().name);
	}
}
