/*
 * Drives the Bonus scene through the headless host. Each test seeds the profile with finished and
 * fast-finished levels, calls Scene(), advances frames and then checks the bonus count, the buy
 * button, the stored stages and the walkers. Scene() fills the shared fields, so it runs before
 * they are used. It runs again after each LoadScene and its frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BonusTests : TestBase
{
	BonusPanels panels;
	BonusBuildBuy buy;
	BonusInfoPanel info;
	Mesh[] meshes;

	/// <summary>
	/// Marks levels 0 to finished-1 as finished and levels 0 to fast-1 as finished fast; Levels(3,
	/// 2) earns the 5 bonuses most tests start from.
	/// </summary>
	static void Levels(int finished, int fast)
	{
		for (int i = 0; i < finished; i++) Profile.SetLineBool(Profile.Keys.LevelEnd, i, true, Profile.MAX_LEVEL);
		for (int i = 0; i < fast; i++) Profile.SetLineBool(Profile.Keys.LevelFastEnd, i, true, Profile.MAX_LEVEL);
	}

	/// <summary>
	/// A building at the given point with a filter and a renderer to show its stages, and the given
	/// number of empty meshes as its stage updates.
	/// </summary>
	static BonusBuild House(string name, int updates, Vector3 at)
	{
		BonusBuild b = Add<BonusBuild>(name);
		b.gameObject.AddComponent<MeshFilter>();
		b.gameObject.AddComponent<MeshRenderer>();
		b.updates = Enumerable.Range(0, updates).Select(i => new Mesh()).ToArray();
		b.transform.position = at;
		return b;
	}

	/// <summary>The Bonus scene as its loader leaves it: the fade, the walkers' controller, the panels and one
	/// building (two meshes, profile slot 3) with its buy button and label.</summary>
	void Scene()
	{
		SceneManager.SetActiveSceneName(Scenes.NameBonus);
		NewLocalization();
		new GameObject("camera") { tag = "MainCamera" }.AddComponent<Camera>();
		NewFade();
		GameObject walker = Inactive("walker");
		walker.AddComponent<Animation>().AddClip(new AnimationClip { name = "walking", length = 1f, wrapMode = WrapMode.Loop }, "walking");
		walker.AddComponent<BonusPiople>();
		Host.MakePrefab(walker).SetActive(true);
		BonusPioplesController town = Add<BonusPioplesController>();
		town.prefPiopels = new[] { walker };

		// Two meshes give three stages: the title reads n/3, and the third purchase completes the
		// building, as the tests below show.
		BonusBuild build = House("tower", 2, new Vector3(5, 0, 5));
		meshes = build.updates;
		buy = build.gameObject.AddComponent<BonusBuildBuy>();
		buy.button = new GameObject("buy").AddComponent<Button>();
		buy.prefFx = Prefab("fx");
		buy.fxPos = build.transform;
		// This building's stage count is stored in slot 3 of the BonusBuilds profile line.
		buy.profID = 3;
		info = buy.panel = Add<BonusInfoPanel>();
		info.build = build;
		info.button = buy.button;
		info.pointPosPanel = info.pointPosBut = build.transform;
		info.txtTitle = NewText();
		info.titleLocTag = "PLAY";

		panels = Add<BonusPanels>();
		panels.txtUp = NewText();
		panels.txtDown = NewText();
		panels.num = NewText();
		panels.butToMenu = NewText();
		panels.butPlay = NewText();
		panels.listBuilds = new[] { build };
		panels.imgLine = new GameObject("line").AddComponent<Image>();
		panels.panUp = new GameObject("up");
		panels.panDown = new GameObject("down");
		foreach (Component c in new Component[] { town, build, info, panels }) c.gameObject.SetActive(true);
	}

	/// <summary>
	/// The buy button is hidden while a purchase plays and whenever buying is not allowed.
	/// </summary>
	bool ShownButton => buy.button.gameObject.activeSelf;

	[Fact]
	public void AfterALevelTheBonusesEarnedAndNotSpentAreShown()
	{
		Levels(3, 2);
		SceneManager.SetActiveSceneName("Level3");
		NewFade();
		Host.Frame();
		Scenes.NextLevelScene();
		// Finishing Level3 routes through the Bonus scene and records 4 as the level to play next.
		Assert.True(RunTo(Scenes.NameBonus, 3f));
		Assert.Equal(4, Scenes.bonusNextLevel);

		Scene();
		Host.Frame();
		// 3 finished plus 2 fast, with none spent, leaves 5.
		Assert.Equal("/ 5", panels.num.text);
		Assert.Equal(new[] { "Available", "Completion", "Menu", "Play" }, new[] { panels.txtUp.text, panels.txtDown.text, panels.butToMenu.text, panels.butPlay.text });
		Assert.True(panels.panUp.activeSelf);
		Assert.Equal(0f, panels.imgLine.fillAmount);
		Scenes.bonusNextLevel = 0; // a game static: left as found for the other tests
	}

	[Fact]
	public void SavedStagesCountAgainstTheEarnedOnesAndChangeTheMap()
	{
		Levels(50, 50); // the last level's finish earns nothing: 50 + 49
		Profile.SetLineInt(Profile.Keys.BonusBuilds, 5, 40, 14);
		Scene();
		BonusBuildMap map = Add<BonusBuildMap>();
		map.r1 = map.gameObject.AddComponent<MeshRenderer>();
		map.r2 = new GameObject("r2").AddComponent<MeshRenderer>();
		map.updates1 = Enumerable.Range(0, 4).Select(i => new Material()).ToArray();
		map.updates2 = Enumerable.Range(0, 4).Select(i => new Material()).ToArray();
		map.gameObject.SetActive(true);
		Host.Frame();
		// 99 earned less the 40 stages stored in slot 5 leaves 59.
		Assert.Equal("/ 59", panels.num.text);
		// The line is the 40 stored stages over the 99 that can be earned.
		Assert.Equal(40 / 99f, panels.imgLine.fillAmount, 4);
		// 40 stored stages select the second of the four materials on both renderers.
		Assert.Same(map.updates1[1], map.r1.sharedMaterial);
		Assert.Same(map.updates2[1], map.r2.sharedMaterial);
	}

	[Fact]
	public void BuyingAStageRaisesTheBuildingStoresItAndSpendsOneBonus()
	{
		Levels(3, 2);
		Scene();
		Host.Frame();
		MeshRenderer shape = buy.GetComponent<MeshRenderer>();
		Assert.False(shape.enabled);
		info.PointON();
		Assert.Equal("Play (0/3)", info.txtTitle.text);

		buy.ClickBuy();
		Assert.True(shape.enabled);
		// The purchase is written to slot 3 at once, and the count drops from 5 to 4.
		Assert.Equal(1, Profile.GetLineInt(Profile.Keys.BonusBuilds)[3]);
		Assert.Equal("/ 4", panels.num.text);
		// The button and the info panel both hide while the purchase effect plays; the button
		// returns after 1 s.
		Assert.False(ShownButton || info.gameObject.activeSelf);
		Assert.NotNull(GameObject.Find("fx(Clone)"));
		Host.Run(1f);
		Assert.True(ShownButton);
		buy.ClickBuy();
		// The second stage shows the first update mesh.
		Assert.Same(meshes[0], buy.GetComponent<MeshFilter>().sharedMesh);

		SceneManager.LoadScene(Scenes.NameBonus);
		Host.Frame();
		Scene();
		Host.Frame();
		Assert.Same(meshes[0], buy.GetComponent<MeshFilter>().sharedMesh);
		Assert.Equal("/ 3", panels.num.text);
		// Two stages over 99, not over the 5 earned.
		Assert.Equal(2 / 99f, panels.imgLine.fillAmount, 4);
		info.PointON();
		Assert.Equal("Play (2/3)", info.txtTitle.text);
		Assert.True(ShownButton);
	}

	[Fact]
	public void TheButtonHidesForGoodOnceTheBuildingIsCompleteOrNoBonusIsLeft()
	{
		Levels(2, 0); // two bonuses, one already spent on slot 3
		Profile.SetLineInt(Profile.Keys.BonusBuilds, 3, 1, 14);
		Scene();
		Host.Frame();
		buy.ClickBuy();
		Host.Run(1f);
		// With the last bonus spent, the button and the upper panel stay hidden after the 1 s
		// effect.
		Assert.False(ShownButton || panels.panUp.activeSelf);
		Assert.Equal("/ 0", panels.num.text);

		// Four bonuses now, with two spent on slot 3: two are left.
		Levels(2, 2);
		SceneManager.LoadScene(Scenes.NameBonus);
		Host.Frame();
		Scene();
		Host.Frame();
		Assert.True(ShownButton);
		buy.ClickBuy();
		// The third stage completes a building that has two update meshes.
		Assert.True(buy.GetComponent<BonusBuild>().IsComlite);
		Host.Run(1f);
		Assert.False(ShownButton);
		// 4 earned less 3 spent leaves 1, yet the button stays hidden because the building is
		// complete.
		Assert.Equal("/ 1", panels.num.text);
	}

	[Fact]
	public void PlayGoesToThePendingLevelAndTheButtonsWorkAfterTheHelpHasEnded()
	{
		Levels(3, 2);
		Scenes.bonusNextLevel = 4;
		Scene();
		HelpElement step = Add<HelpElement>();
		// A help step that blocks clicks: while it runs, the button is hidden and both Play and
		// Buy are ignored.
		step.blockClickOnJob = true;
		HelpElements steps = Add<HelpElements>();
		steps.elements = new[] { step };
		HelpController help = Add<HelpController>();
		foreach (Component c in new Component[] { step, steps, help }) c.gameObject.SetActive(true);
		Host.Run(0.5f);
		Assert.False(ShownButton);
		panels.ClickPlay();
		buy.ClickBuy();
		Host.Run(1f);
		// Neither click took effect: the scene stays, and no stage is bought.
		Assert.Equal(Scenes.NameBonus, SceneManager.GetActiveScene().name);
		Assert.Equal(0, buy.GetComponent<BonusBuild>().GetStadia);

		step.ClickButton(); // the help's last step: the controller destroys itself
		Host.Run(0.1f);
		Assert.True(help == null && ShownButton);
		buy.ClickBuy();
		Assert.Equal(1, buy.GetComponent<BonusBuild>().GetStadia);
		panels.ClickPlay();
		// With level 4 pending, Play loads it through the Loading scene.
		Assert.True(RunTo("Loading", 3f));
		Assert.Equal("Level4", Loading.Level);

		Scene(); // a visit from the map: no level pending
		Host.Frame();
		panels.ClickPlay();
		Assert.True(RunTo(Scenes.NameSelectLevel, 3f));
		Scenes.bonusNextLevel = 9;
		Scene();
		Host.Frame();
		panels.ClickExit();
		Assert.True(RunTo(Scenes.NameMenu, 3f));
		Assert.Equal(0, Scenes.bonusNextLevel);
	}

	[Fact]
	public void TheFirstBonusHintStopsAtItsStepWhenTheLastHintIsDueTheSameFrame()
	{
		Levels(3, 2); // level 2 is finished: the last hint is due as well
		Scene();
		HelpElement wait = Add<HelpElement>(), hint = Add<HelpElement>();
		(wait.waitingEventBonus, hint.blockClickOnJob) = (true, true);
		HelpElements steps = Add<HelpElements>();
		steps.elements = new[] { wait, hint };
		HelpController help = Add<HelpController>();
		foreach (Component c in new Component[] { wait, hint, steps, help }) c.gameObject.SetActive(true);
		Host.Run(0.1f);
		// The controller survives and waits on the blocking hint, and the last hint's flag stays
		// unset.
		Assert.True(help != null && hint.activate && HelpController.IsBlockClickOnJob());
		Assert.False(Profile.GetBool(Profile.Keys.HelpBonusFirstShow6));
	}

	/// <summary>
	/// Builds the scene plus a four-house town along the x axis, spacing apart, then runs one frame
	/// so the walkers start.
	/// </summary>
	BonusBuild[] Town(float spacing)
	{
		Scene();
		BonusCityBuilding city = Add<BonusCityBuilding>();
		city.listHouses = Enumerable.Range(1, 4).Select(i => House("house", 5, new Vector3(i * spacing, 0, 0))).ToArray();
		foreach (BonusBuild h in city.listHouses) h.gameObject.SetActive(true);
		city.gameObject.SetActive(true);
		Host.Frame();
		return city.listHouses;
	}

	[Fact]
	public void TheTownsWalkersGoFromHouseToHouseAndRemoveThemselvesOnArrival()
	{
		BonusBuild[] houses = Town(1f);
		// No bonus is bought, yet the four houses hold 20 stages in all.
		Assert.Equal(20, houses.Sum(h => h.GetStadia));
		BonusPiople walker = Object.FindObjectOfType<BonusPiople>();
		Assert.True(walker.GetComponent<Animation>().IsPlaying("walking"));
		Vector3 from = walker.transform.position, last = from;
		Assert.Contains(houses, h => h.transform.position == from);
		// Records the walker's last position each frame until it destroys itself, within 15 s.
		Assert.True(Host.RunUntil(() => { if (walker != null) last = walker.transform.position; return walker == null; }, 15f));
		// The walker ended near a house other than the one it started from.
		Assert.Contains(houses, h => h.transform.position != from && Vector3.Distance(h.transform.position, last) < 0.2f);
		// Each arrival frees a place: more than 20 walkers come and go.
		Host.Step = 0.1f;
		var seen = new System.Collections.Generic.HashSet<BonusPiople>();
		// Counts the distinct walkers seen over time; since at most 20 are out at once, a count
		// above 20 means some left and others took their places.
		Assert.True(Host.RunUntil(() => { seen.UnionWith(Object.FindObjectsOfType<BonusPiople>()); return seen.Count > 20; }, 100f));
	}

	[Fact]
	public void AtMostTwentyWalkersAreOnTheWay()
	{
		Town(100f);
		Host.Step = Time.fixedDeltaTime = 0.5f; // the walkers never arrive: coarse steps will do
		Host.Run(100f);
		Assert.Equal(20, Object.FindObjectsOfType<BonusPiople>().Length);
	}
}
