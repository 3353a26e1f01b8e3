/*
 * Tests of the game's first start, run in simulated frames by the Host. The constructor clears
 * GameInitializing's private static isOneLoad flag through reflection before every test. One test
 * expects 1920x1080 to be saved and applied fullscreen, and the language scene to load and show
 * its text. The other test saves an unlisted 1000x700 and expects 800x600 to be saved and applied.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : TestBase
{
	public StartTests()
	{
		// GameInitializing checks the resolution once a session (a private static flag); each
		// test here is a new session.
		typeof(GameInitializing).GetField("isOneLoad", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}

	[Fact]
	public void FirstStartAppliesTheLargestResolutionAndLoadsTheLanguageScreen()
	{
		FirstScene.Create();
		// Polls for up to 30 s of simulated time until any scene is loaded, since the scene load
		// only happens after the first frames run.
		Assert.True(Host.RunUntil(() => SceneManager.LoadedScenes.Count > 0, 30f));
		Assert.Equal(1920, Profile.GetInt(Profile.Keys.ResolutionWidth));
		Assert.Equal(new[] { 1920, 1080 }, new[] { Screen.width, Screen.height });
		Assert.True(Screen.fullScreen);
		Assert.Equal(Scenes.NameSceneSelectLanguage, SceneManager.GetActiveScene().name);

		SceneSelectLanguage select = FirstScene.CreateLanguageScreen();
		Host.Frame();
		Assert.Equal("Select language", select.text.text);
		Assert.False(SceneSelectLanguage.IsLoadScene());
	}

	[Fact]
	public void AnUnlistedSavedResolutionFallsBackTo800x600()
	{
		// These PlayerPrefs keys are the ones Profile reads back through Keys.ResolutionWidth and
		// ResolutionHeight further down.
		PlayerPrefs.SetInt("ResolutionWidth", 1000);
		PlayerPrefs.SetInt("ResolutionHeight", 700);
		FirstScene.Create();
		Host.Frame();
		Assert.Equal(800, Profile.GetInt(Profile.Keys.ResolutionWidth));
		Assert.Equal(600, Profile.GetInt(Profile.Keys.ResolutionHeight));
		Assert.Equal(new[] { 800, 600 }, new[] { Screen.width, Screen.height });
	}
}
