// The start: plays Unity's part for the game's first scene (the logo scene), and no more.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class FirstScene
{
	/// <summary>
	/// Creates the objects that the logo scene holds, each inactive with its fields set, then
	/// activates them as the scene loader would.
	/// </summary>
	public static void Create()
	{
		SceneManager.SetActiveSceneName("Logo");

		GameObject loc = LocalizationObject(false);

		GameObject init = Inactive("GameInitializing");
		init.AddComponent<GameInitializing>();
		init.AddComponent<TimePause>();

		GameObject fade = Inactive("ScreenFade");
		GameObject image = new GameObject("FadeImage");
		image.transform.SetParent(fade.transform, false);
		ScreenFade screenFade = fade.AddComponent<ScreenFade>();
		screenFade.uiImage = image.AddComponent<Image>();
		screenFade.startFade = true;

		GameObject logo = Inactive("SceneLogo");
		SceneLogo sceneLogo = logo.AddComponent<SceneLogo>();
		sceneLogo.rendererMat = logo.AddComponent<MeshRenderer>();
		sceneLogo.listLogo.Add(new Texture2D(1, 1));
		sceneLogo.nexSceneName = "Menu";

		foreach (GameObject go in new[] { loc, init, fade, logo })
			go.SetActive(true);
	}

	/// <summary>
	/// The language screen that the first start loads: its Start shows SEL-LANG and records that
	/// the screen was shown, so the next start goes on to Menu.
	/// </summary>
	public static SceneSelectLanguage CreateLanguageScreen()
	{
		GameObject loc = LocalizationObject(true);
		GameObject screen = Inactive("SceneSelectLanguage");
		SceneSelectLanguage select = screen.AddComponent<SceneSelectLanguage>();
		select.text = screen.AddComponent<Text>();
		loc.SetActive(true);
		screen.SetActive(true);
		return select;
	}

	static GameObject LocalizationObject(bool sceneSelectLanguage)
	{
		GameObject loc = Inactive("Localization");
		Localization localization = loc.AddComponent<Localization>();
		localization.langFiles = TextAsset.FromFile(Path.Combine(AppContext.BaseDirectory, "Localization.txt"));
		localization.multilangBuild = true;
		localization.sceneSelectLanguage = sceneSelectLanguage;
		return loc;
	}

	static GameObject Inactive(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	public static void Main()
	{
		PlayerPrefs.FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
		string next = null;
		SceneManager.sceneLoaded += (scene, mode) => next = scene.name;
		Create();
		Host.RunUntil(() => next != null, 60f);
		Console.WriteLine("Resolution applied: " + Screen.width + "x" + Screen.height + (Screen.fullScreen ? ", full screen" : ", windowed"));
		Console.WriteLine("Next scene: " + (next ?? "none"));
		if (next == Scenes.NameSceneSelectLanguage)
		{
			SceneSelectLanguage select = CreateLanguageScreen();
			Host.Frame();
			Console.WriteLine("Language screen: " + select.text.text);
		}
	}
}
