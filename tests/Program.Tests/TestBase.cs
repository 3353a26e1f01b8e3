using System;
using System.Globalization;
using System.IO;
using UnityEngine;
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

	protected static Text NewText(string name = "Text", Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		return go.AddComponent<Text>();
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
}
