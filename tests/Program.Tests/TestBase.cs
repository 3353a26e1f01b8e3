using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in and the game keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty stand-in: no objects, time 0, no input, empty PlayerPrefs.
/// </summary>
public abstract class TestBase : IDisposable
{
	protected TestBase()
	{
		// The game formats numbers with the machine's culture; the tests read them invariant.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.FilePath = null;
		Host.Reset();
	}

	public void Dispose()
	{
		Host.Reset();
	}

	/// <summary>A scene object: inactive until the test has set its fields and activates it.</summary>
	protected static GameObject Inactive(string name = "object", Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.SetParent(parent, false);
		return go;
	}

	/// <summary>A component on a new inactive object.</summary>
	protected static T Add<T>(string name = null, Transform parent = null) where T : Component
	{
		return Inactive(name ?? typeof(T).Name, parent).AddComponent<T>();
	}

	/// <summary>A component on a new shown object, a child of parent if one is given, named after T unless named.</summary>
	protected internal static T Part<T>(Component parent = null, string name = null) where T : Component
	{
		GameObject go = new GameObject(name ?? typeof(T).Name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go.AddComponent<T>();
	}

	/// <summary>n parts holding T under parent.</summary>
	protected static T[] Parts<T>(int n, Component parent) where T : Component => Enumerable.Range(0, n).Select(i => Part<T>(parent)).ToArray();

	protected static Text NewText(string name = "Text", Transform parent = null) => Part<Text>(parent, name);

	/// <summary>A prefab asset: marked before its components are added, so they never awake.</summary>
	protected internal static GameObject Prefab(string name) => Host.MakePrefab(new GameObject(name));

	/// <summary>A prefab asset holding T on its root, named after T.</summary>
	protected static T Prefab<T>() where T : Component => Prefab(typeof(T).Name).AddComponent<T>();

	/// <summary>A panel prefab as Unity holds it: root with the panel script and its texts[].</summary>
	protected static T Prefab<T>(int texts) where T : UIPanel
	{
		T panel = Prefab<T>();
		typeof(T).GetField("texts").SetValue(panel, Parts<Text>(texts, panel));
		return panel;
	}

	/// <summary>The scene's Localization with the shipped language file, awake.</summary>
	protected static Localization NewLocalization(bool multilangBuild = false, SystemLanguage loadLang = SystemLanguage.English)
	{
		Localization loc = Add<Localization>();
		loc.langFiles = TextAsset.FromFile(Path.Combine(AppContext.BaseDirectory, "Localization.txt"));
		loc.multilangBuild = multilangBuild;
		loc.loadLang = loadLang;
		loc.gameObject.SetActive(true);
		return loc;
	}

	/// <summary>The Loading scene: its Localization and the Loading with its Text and fons (hidden children), awake.</summary>
	protected static Loading NewLoading(bool multilangBuild = false, int fons = 1)
	{
		NewLocalization(multilangBuild);
		Loading loading = Add<Loading>();
		loading.text = NewText("Text", loading.transform);
		loading.fons = Enumerable.Range(0, fons).Select(i => Inactive("Fon", loading.transform)).ToArray();
		loading.gameObject.SetActive(true);
		return loading;
	}

	/// <summary>The scene's ScreenFade with its Image (hidden), a TimePause on it if asked, awake.</summary>
	protected static ScreenFade NewFade(bool startFade = false, bool timePause = false)
	{
		ScreenFade fade = Add<ScreenFade>();
		fade.uiImage = Inactive("FadeImage", fade.transform).AddComponent<Image>();
		fade.startFade = startFade;
		if (timePause) fade.gameObject.AddComponent<TimePause>();
		fade.gameObject.SetActive(true);
		return fade;
	}

	/// <summary>The "CameraGUI" camera whose ControllerInput picks MGUI buttons (and the level map's SceneSelectLevelCamFx if asked), awake.</summary>
	protected static Camera GuiCamera(bool selectLevelFx = false)
	{
		GameObject go = Inactive("CameraGUI");
		go.tag = "CameraGUI";
		Camera cam = go.AddComponent<Camera>();
		go.AddComponent<ControllerInput>();
		if (selectLevelFx) go.AddComponent<SceneSelectLevelCamFx>();
		go.SetActive(true);
		return cam;
	}

	/// <summary>Presses a key for one frame.</summary>
	protected static void Key(KeyCode key)
	{
		Input.SetKey(key, true);
		Host.Frame();
		Input.SetKey(key, false);
	}

	/// <summary>Clicks target through cam: the pointer over it, the button down for one frame.</summary>
	protected static void Click(Camera cam, Component target)
	{
		Input.SetMousePosition(cam.WorldToScreenPoint(target.transform.position));
		Input.SetMouseButton(0, true);
		Host.Frame();
		Input.SetMouseButton(0, false);
	}

	/// <summary>Runs frames until the named scene is active; false if the seconds pass first.</summary>
	protected static bool RunTo(string scene, float seconds = 2f) => Host.RunUntil(() => SceneManager.GetActiveScene().name == scene, seconds);
}
