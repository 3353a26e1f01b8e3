/*
 * Tests choosing the game language: the first-start language screen, the menu's language panel,
 * the flag screen, the per-language image and best-fit components, and a single-language build.
 * The constructor builds the language panel prefab once. It also hooks SceneManager.sceneLoaded so
 * that loading "Loading" or "Menu" builds that scene's objects, and the menu built there is kept
 * in the menu field. Menu and Banks put the menu scene together and FlagScreen builds the flag
 * scene. Each test drives frames through Host and reads the stored choice back from Profile under
 * MultilanguageTicLang.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LanguageTests : TestBase
{
	/// <summary>
	/// Built once per test instance and handed to every menu's UIPanelLoader, so each menu opens a
	/// copy of the same panel.
	/// </summary>
	readonly GameObject panel;
	/// <summary>
	/// Set only by the sceneLoaded handler when "Menu" loads; after a scene switch the tests read
	/// the newly built menu from here, not from a local.
	/// </summary>
	SceneMenuUI menu;

	public LanguageTests()
	{
		// The menu's language panel, a prefab that UIPanelLoader instantiates.
		UIPanelSelectLanguage p = Add<UIPanelSelectLanguage>("PanelSelectLanguage");
		// Index 0 is the title, the one the tests read.
		p.texts = new[] { NewText("title", p.transform), NewText("yes", p.transform), NewText("no", p.transform) };
		// One mark per selectable language; the mark at the current choice is the active one, e.g.
		// metki[0] at start and metki[2] after picking 2.
		p.metki = new GameObject[9];
		for (int i = 0; i < 9; i++) p.metki[i] = new GameObject("metka" + i);
		// Parented under the panel so they go into the prefab with it.
		foreach (GameObject m in p.metki) m.transform.SetParent(p.transform, false);
		panel = Host.MakePrefab(p.gameObject);
		// Unity's loader fills the scenes the game switches to.
		SceneManager.sceneLoaded += (s, mode) =>
		{
			// Each load of a scene with these names adds a fresh set of objects, so a switch back
			// to Menu builds a new menu and overwrites the field.
			if (s.name == "Loading") NewLoading(true);
			if (s.name == "Menu") menu = Menu();
		};
	}

	SceneMenuUI Menu()
	{
		// The menu's texts and panel need localization and a fade with a time-paused clock to
		// start.
		NewLocalization(true);
		NewFade(timePause: true);
		UIPanelLoader loader = Add<UIPanelLoader>();
		// panelsTip and panels are paired by index: SelectLanguage opens panel.
		loader.panelsTip = new[] { UIPanels.SelectLanguage };
		loader.panels = new[] { panel };
		SceneMenuUI ui = loader.gameObject.AddComponent<SceneMenuUI>();
		ui.texts = new Text[10];
		// Tests read texts[0] as the play label and texts[6] as the welcome line.
		for (int i = 0; i < 10; i++) ui.texts[i] = NewText("text" + i, ui.transform);
		ui.buttons = Inactive("buttons", ui.transform).AddComponent<RectTransform>();
		// One inactive button object stands in for all five button fields.
		ui.butSelLang = ui.icoFree = ui.butOurGames = ui.butBuyNow = ui.butAvInMac = Inactive("button", ui.transform);
		Banks(loader.gameObject).loadText = true;
		// Activated last, so the components start with every field already set.
		loader.gameObject.SetActive(true);
		return ui;
	}

	// The scene's language switcher: a bank per language (the first three) on a shared material.
	static Multilanguage Banks(GameObject on)
	{
		Multilanguage ml = on.AddComponent<Multilanguage>();
		ml.banks = new MultilanguageBank[3];
		// One material shared by all three banks, so its mainTexture shows which bank was applied
		// last; tests check it against bank i's textures[0].
		Material mat = new Material();
		for (int i = 0; i < 3; i++)
		{
			ml.banks[i] = on.AddComponent<MultilanguageBank>();
			ml.banks[i].materials = new[] { mat };
			ml.banks[i].textures = new Texture[] { new Texture2D(1, 1) };
		}
		return ml;
	}

	// The flag screen: a GUI camera that picks MGUI buttons, three flags and the banks.
	static SceneSelectFlag FlagScreen()
	{
		NewFade(timePause: true);
		GuiCamera();
		SceneSelectFlag screen = Add<SceneSelectFlag>();
		Banks(screen.gameObject);
		screen.flags = new MGUIButton[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject flag = new GameObject("flag" + i) { layer = 9 };
			flag.transform.SetParent(screen.transform, false);
			// Flags sit at x = -2, 0 and 2, each in its own spot in front of the GUI camera at z
			// 10.
			flag.transform.position = new Vector3(i * 2 - 2, 0, 10);
			flag.AddComponent<BoxCollider>();
			screen.flags[i] = flag.AddComponent<MGUIButton>();
			// ButtonID is the flag's index, and the index is what gets stored: clicking flags[1]
			// stores 1.
			screen.flags[i].ButtonID = i;
		}
		screen.gameObject.SetActive(true);
		return screen;
	}

	/// <summary>
	/// Polls up to 5 seconds of host time for the named scene to appear in LoadedScenes.
	/// </summary>
	static bool Loaded(string scene) => Host.RunUntil(() => SceneManager.LoadedScenes.Contains(scene), 5f);

	[Fact]
	public void FirstStartStoresTheFrenchFlagAndTheMenuLoadsInFrench()
	{
		Application.SetSystemLanguage(SystemLanguage.German);
		SceneSelectLanguage select = FirstScene.CreateLanguageScreen();
		NewFade(timePause: true);
		Host.Frame();
		Assert.Equal("Sprache wählen", select.text.text);

		// Two clicks in a row: only the first pick is kept, as the stored 1 below shows.
		select.ClickOnFalg(1);
		select.ClickOnFalg(2);
		Assert.True(Loaded("Menu"));
		Host.Frame();
		Assert.Equal(new[] { "Loading", "Menu" }, SceneManager.LoadedScenes);
		Assert.Equal(1, Profile.GetInt(Profile.Keys.MultilanguageTicLang));
		Assert.Equal("Jouer", menu.texts[0].text);
		Assert.Equal("Bienvenue, Joueur !", menu.texts[6].text);
		MultilanguageBank bank = menu.GetComponent<Multilanguage>().banks[1];
		// Choosing 1 applied bank 1's texture to the shared material.
		Assert.Same(bank.textures[0], bank.materials[0].mainTexture);
	}

	[Fact]
	public void TheMenuPanelSwitchesToGermanOnYesAndKeepsTheLanguageOnNoOrEscape()
	{
		// The menu is built directly, with no scene load, so the active scene name is set by hand
		// first.
		SceneManager.SetActiveSceneName("Menu");
		SceneMenuUI ui = Menu();
		Host.Frame();
		// Clicks the language button and waits one frame for the loader to instantiate the panel
		// before finding it.
		UIPanelSelectLanguage Open()
		{
			ui.ClickSelLang();
			Host.Frame();
			return Object.FindObjectOfType<UIPanelSelectLanguage>();
		}
		UIPanelSelectLanguage p = Open();
		Assert.Equal("Select language", p.texts[0].text);
		p.ClickSelectLanguage(3);
		// Picking a language and then No closes the panel; Escape below does the same. Neither
		// stores anything.
		p.ClickOnNo();
		Assert.False(p.gameObject.activeSelf);
		p = Open();
		p.ClickSelectLanguage(3);
		Key(KeyCode.Escape);
		Assert.False(p.gameObject.activeSelf);

		p = Open();
		Assert.True(p.metki[0].activeSelf);
		p.ClickSelectLanguage(2);
		Assert.True(p.metki[2].activeSelf);
		Assert.False(p.metki[0].activeSelf);
		// A pick alone is not stored; only Yes writes it.
		Assert.Equal(0, Profile.GetInt(Profile.Keys.MultilanguageTicLang));
		p.ClickOnYes();
		// Yes stores the pick and reloads Menu through Loading, now with the German labels.
		Assert.Equal(2, Profile.GetInt(Profile.Keys.MultilanguageTicLang));
		Assert.True(Loaded("Menu"));
		Host.Frame();
		Assert.Equal(new[] { "Loading", "Menu" }, SceneManager.LoadedScenes);
		Assert.Equal("Spielen", menu.texts[0].text);
	}

	[Fact]
	public void TheFlagScreenStoresThePushedFlagAndALaterStartGoesStraightToLoading()
	{
		SceneSelectFlag screen = FlagScreen();
		Host.Frame();
		Click(Object.FindObjectOfType<Camera>(), screen.flags[1]);
		MultilanguageBank bank = screen.GetComponent<Multilanguage>().banks[1];
		Assert.Same(bank.textures[0], bank.materials[0].mainTexture);
		Assert.Equal(1, Profile.GetInt(Profile.Keys.MultilanguageTicLang));
		Assert.True(Loaded("Loading"));

		// A later start: the saved flag's bank is set and the game goes straight to Loading.
		SceneManager.LoadedScenes.Clear();
		screen = FlagScreen();
		Host.Frame();
		bank = screen.GetComponent<Multilanguage>().banks[1];
		Assert.Same(bank.textures[0], bank.materials[0].mainTexture);
		Assert.Equal(new[] { "Loading" }, SceneManager.LoadedScenes);
	}

	[Fact]
	public void JapaneseTakesItsImageAndTurnsBestFitOff()
	{
		// Stored choice 3 gives Japanese, as the "YES" text shows.
		Profile.SetInt(Profile.Keys.MultilanguageTicLang, 3);
		NewLocalization(true);
		Sprite[] sprites = { new Sprite(), new Sprite() };
		Image image = Add<Image>();
		LocalizationReplaceImage replace = image.gameObject.AddComponent<LocalizationReplaceImage>();
		// localizations and localizationImages are paired by index, so Japanese takes sprites[1].
		replace.localizations = new[] { SystemLanguage.English, SystemLanguage.Japanese };
		replace.localizationImages = sprites;
		image.gameObject.SetActive(true);
		Text[] texts = { Add<Text>(), Add<Text>() };
		foreach (Text t in texts)
		{
			t.resizeTextForBestFit = true;
			t.fontStyle = FontStyle.Italic;
			// offCursif is set only on the first text: both texts lose best fit, but only the
			// first drops its italic.
			t.gameObject.AddComponent<LocalizationBigLineOffBestFit>().offCursif = t == texts[0];
			t.gameObject.SetActive(true);
		}
		Host.Frame();
		Assert.Equal("はい", Localization.GetText("YES"));
		Assert.Same(sprites[1], image.sprite);
		// The component removes itself once the image is replaced.
		Assert.Null(image.GetComponent<LocalizationReplaceImage>());
		Assert.False(texts[0].resizeTextForBestFit || texts[1].resizeTextForBestFit);
		Assert.Equal(new[] { FontStyle.Normal, FontStyle.Italic }, new[] { texts[0].fontStyle, texts[1].fontStyle });
	}

	[Fact]
	public void ASingleLanguageBuildKeepsLoadLangAndAnUnlistedSystemLanguageGivesEnglish()
	{
		Profile.SetInt(Profile.Keys.MultilanguageTicLang, 3);
		// With the multilanguage flag false, the given language wins over the stored 3.
		NewLocalization(false, SystemLanguage.Spanish);
		Assert.Equal("Sí", Localization.GetText("YES"));

		// Korean is not one of the listed languages, so the screen falls back to English.
		Application.SetSystemLanguage(SystemLanguage.Korean);
		SceneSelectLanguage select = FirstScene.CreateLanguageScreen();
		Host.Frame();
		Assert.Equal("Select language", select.text.text);
	}
}
