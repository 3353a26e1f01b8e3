/*
 * Drives the visual effect components through the test host's frames and checks what each one
 * leaves in the scene: fireworks that ControllerFx spawns by type, sprite-sheet and mesh-list
 * animations, blinking and pulsing icons, scrolling textures and plaques, and a walker on a point
 * path. Each test builds its objects inactive, sets their public fields, then activates them, so
 * the fields are in place before the components first run. Timings are checked against Host.Run
 * durations, and Host.Step is fixed where a test needs an exact count of frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests : TestBase
{
	/// <summary>
	/// Counts every Transform in the scene with this exact name, so clones of a prefab, named
	/// "Burst(Clone)" and the like, can be tallied after they spawn.
	/// </summary>
	static int Count(string name) => Object.FindObjectsOfType<Transform>().Count(t => t.name == name);

	[Fact]
	public void FxOnDemandAreCreatedByTypeAndFireworksEndAfterThreeBursts()
	{
		GameObject burst = Prefab("Burst"), dust = Prefab("Dust"), fireworks = Prefab("Fireworks");
		FxFireworks fw = fireworks.AddComponent<FxFireworks>();
		fw.prefFireworks = burst;
		fw.clipStart = new AudioClip();
		fw.clipBoom = new[] { new AudioClip() };
		ControllerFx fx = Add<ControllerFx>();
		fx.listPref = new[] { fireworks, dust };
		fx.gameObject.SetActive(true);

		ControllerFx.Add(FxType.Dust, new Vector3(1, 0, 2));
		ControllerFx.Add(FxType.Framework, Vector3.zero);
		Host.Frame();
		// The dust clone sits at the position passed to ControllerFx.Add, and the FxType.Framework
		// request is expected to yield exactly one FxFireworks.
		Assert.Equal(new Vector3(1, 0, 2), GameObject.Find("Dust(Clone)").transform.position);
		Assert.Single(Object.FindObjectsOfType<FxFireworks>());
		// Within one second the fireworks object must remove itself, leaving exactly three Burst
		// clones behind.
		Host.Run(1f);
		Assert.Empty(Object.FindObjectsOfType<FxFireworks>());
		Assert.Equal(3, Count("Burst(Clone)"));

		// The on-screen fireworks keep bursting (0.5 to 1.2 s apart) until their owner removes them.
		FxFireworksOnScreen screen = Add<FxFireworksOnScreen>();
		screen.prefFireworks = burst;
		screen.clipBoom = fw.clipBoom;
		screen.gameObject.SetActive(true);
		Host.Run(3f);
		// The three extra seconds must add at least three more bursts to the three already
		// counted, while the screen object stays alive.
		Assert.True(Count("Burst(Clone)") >= 6);
		Assert.True(screen != null);

		// An arrow ends when its animator (on a child) enters the state carrying SMBArrowPointer.
		GameObject arrow = Inactive("Arrow");
		arrow.AddComponent<ArrowPointer>();
		Animator animator = Inactive("Model", arrow.transform).AddComponent<Animator>();
		animator.gameObject.SetActive(true);
		// The behaviour sits on the End state only, so playing Show must leave the arrow in place.
		animator.AddBehaviour("End", ScriptableObject.CreateInstance<SMBArrowPointer>());
		arrow.SetActive(true);
		animator.Play("Show");
		Host.Frame();
		Assert.True(arrow != null);
		animator.Play("End");
		Host.Frame();
		Assert.True(arrow == null);
	}

	static MeshFilter Sheet(GameObject go)
	{
		MeshFilter f = go.AddComponent<MeshFilter>();
		// The first uv, (0, 1), is the top-left corner of a cell a quarter wide and half high, as
		// on a 4 x 2 sheet; the tests read uv[0] to tell which cell is shown.
		f.sharedMesh = new Mesh { uv = new[] { new Vector2(0, 1), new Vector2(0.25f, 0.5f) } };
		go.AddComponent<MeshRenderer>();
		return f;
	}

	[Fact]
	public void SpriteSheetsStepThroughTheirCellsAndMeshLists()
	{
		// With 0.1 s steps and fps 10, each frame moves exactly one cell, so the run lengths below
		// count steps directly.
		Host.Step = 0.1f;
		MeshScrolling ms = Add<MeshScrolling>();
		MeshFilter f = Sheet(ms.gameObject);
		ms.countFrameX = 4; ms.countFrameY = 2; ms.fps = 10;
		ms.playAnimation = new[] { true };
		ms.startKeysFrameX = new[] { 1 }; ms.startKeysFrameY = new[] { 0 };
		ms.countAnimKeysFrame = new[] { 6 };
		ms.gameObject.SetActive(true);
		// Start shows cell (1,0); four steps later the sheet is at cell (1,1): one row down.
		Host.Run(0.4f);
		// Cell 1 plus four steps is cell 5, which on four columns is column 1, row 1: u = 0.25 and
		// v = 1 - 0.5 = 0.5.
		Assert.Equal(new Vector2(0.25f, 0.5f), f.mesh.uv[0]);
		// After 6 steps the key loops back to its start cell, then goes on.
		Host.Run(0.3f);
		// Seven steps in all: six bring the key back to cell 1 and the seventh reaches cell 2, so
		// u = 0.5 and v stays 1.
		Assert.Equal(new Vector2(0.5f, 1f), f.mesh.uv[0]);

		MeshListAnimation list = Add<MeshListAnimation>();
		list.meshFilter = list.gameObject.AddComponent<MeshFilter>();
		list.listMeshesFrames = new[] { new Mesh(), new Mesh(), new Mesh() };
		list.timerPauseSpeed = 0.2f;
		list.Play = true;
		list.gameObject.SetActive(true);
		Host.Run(0.6f);
		// After 0.6 s the third mesh is shown, and 0.2 s later the list wraps back to the first.
		Assert.Same(list.listMeshesFrames[2], list.meshFilter.sharedMesh);
		Host.Run(0.2f);
		Assert.Same(list.listMeshesFrames[0], list.meshFilter.sharedMesh);

		MeshScrollingPingpong pp = Add<MeshScrollingPingpong>();
		MeshFilter pf = Sheet(pp.gameObject);
		pp.countFrameX = 4; pp.countFrameY = 2; pp.countAnimKeysFrame = 7;
		pp.endKeysFrameX = 3; pp.endKeysFrameY = 1;
		pp.gameObject.SetActive(true);
		var cells = new System.Collections.Generic.List<int>();
		for (int i = 0; i < 100; i++)
		{
			Host.Frame();
			Vector2 uv = pf.mesh.uv[0];
			// Turns the uv back into a cell number: u times 4 is the column and (1 - v) times 8
			// adds 4 per row, so (0.25, 0.5) gives 1 + 4 = 5.
			cells.Add(Mathf.RoundToInt(uv.x * 4 + (1 - uv.y) * 8));
		}
		// Every cell of the 4 x 2 sheet is shown, stepping both forth and back.
		Assert.Equal(8, cells.Distinct().Count());
		// Takes the difference between neighbouring frames; both +1 and -1 must appear, so the
		// sheet runs forward and backward.
		var steps = cells.Zip(cells.Skip(1), (a, b) => b - a).ToList();
		Assert.Contains(1, steps);
		Assert.Contains(-1, steps);
	}

	[Fact]
	public void AnimationOnPauseRunsOnTheRealClockOnly()
	{
		Add<TimePause>().gameObject.SetActive(true);
		MeshScrolling paused = Add<MeshScrolling>(), normal = Add<MeshScrolling>();
		foreach (MeshScrolling ms in new[] { paused, normal })
		{
			Sheet(ms.gameObject);
			ms.countFrameX = 4;
			ms.playAnimation = new[] { true };
			ms.startKeysFrameX = ms.startKeysFrameY = new[] { 0 };
			ms.countAnimKeysFrame = new[] { 4 };
		}
		paused.animOnPause = true;
		paused.gameObject.SetActive(true);
		normal.gameObject.SetActive(true);
		Host.Frame();
		// Pause is reset in finally so that a failed run cannot leave the static flag set for
		// later tests.
		TimePause.Pause = true;
		try
		{
			Host.Run(0.1f);
		}
		finally
		{
			TimePause.Pause = false;
		}
		// During the pause the sheet with animOnPause moved two cells (u 0.5), while the other
		// stayed on cell 0.
		Assert.Equal(new Vector2(0.5f, 1f), paused.GetComponent<MeshFilter>().mesh.uv[0]);
		Assert.Equal(new Vector2(0, 1f), normal.GetComponent<MeshFilter>().mesh.uv[0]);
	}

	[Fact]
	public void IconsBlinkEvery08SecondsAndPulse()
	{
		IcoPingPong ico = Add<IcoPingPong>();
		ico.ico = ico.gameObject.AddComponent<MeshRenderer>();
		ico.play = true;
		ico.gameObject.SetActive(true);
		// The renderer is on at 0.78 s, off by 0.82 s and on again by 1.64 s, so each phase lasts
		// about 0.8 s.
		Host.Run(0.78f);
		Assert.True(ico.ico.enabled);
		Host.Run(0.04f);
		Assert.False(ico.ico.enabled);
		Host.Run(0.82f);
		Assert.True(ico.ico.enabled);
		// Setting Play to false turns the renderer off at once, without running a frame.
		ico.Play = false;
		Assert.False(ico.ico.enabled);

		IcoScalePingPong pulse = Add<IcoScalePingPong>();
		pulse._trIco = pulse.transform;
		pulse.timeToReset = 0.15f;
		pulse.play = true;
		pulse.gameObject.SetActive(true);
		Host.Run(0.1f);
		Assert.InRange(pulse.transform.localScale.x, 0.5f, 0.99f);
		// Past timeToReset the scale snaps to sizeFrom and eases toward sizeTo again.
		Host.Run(0.06f);
		// At 0.16 s the 0.15 s reset has passed, so the scale is back near its start rather than
		// in the 0.5 to 0.99 range it had reached.
		Assert.InRange(pulse.transform.localScale.x, 0.3f, 0.35f);
	}

	[Fact]
	public void SurfacesScrollTheirTextureAndPlaque()
	{
		ScrollingTexture tex = Add<ScrollingTexture>();
		Material shared = new Material();
		tex.gameObject.AddComponent<MeshRenderer>().sharedMaterial = shared;
		tex.scrollSpeedY = 0.25f;
		tex.gameObject.SetActive(true);
		Host.Run(1f);
		Renderer r = tex.GetComponent<Renderer>();
		// The offset grows with Time.time, 0.5 per second in X and scrollSpeedY in Y, and is
		// written to the renderer's own material; the shared material keeps a zero offset.
		Assert.Equal(new Vector2(Time.time * 0.5f, Time.time * 0.25f), r.material.GetTextureOffset("_MainTex"));
		Assert.Equal(Vector2.zero, shared.mainTextureOffset);

		ScrollingMovePlask plask = Add<ScrollingMovePlask>();
		plask.speed = 2f; plask.moveToX = 1f; plask.setPosOnEnd = new Vector3(-1, 0, 0);
		plask.gameObject.SetActive(true);
		Host.Run(0.4f);
		// At speed 2, 0.4 s moves the plaque from 0 to 0.8.
		Assert.Equal(0.8f, plask.transform.localPosition.x, 3);
		Host.Run(0.2f);
		// Another 0.2 s would carry it past moveToX 1, so it jumps to setPosOnEnd x = -1 and moves
		// on from there.
		Assert.InRange(plask.transform.localPosition.x, -1f, -0.7f);
	}

	[Fact]
	public void PathFollowerWalksThePointsAndStaysAtTheLast()
	{
		PointsCollection points = Add<PointsCollection>();
		points.vectors = new[] { Vector3.zero, new Vector3(0, 0, 0.3f), new Vector3(0.2f, 0, 0.6f) };
		MoveOnPointsCollection walker = Add<MoveOnPointsCollection>();
		walker.points = points;
		walker.gameObject.SetActive(true);
		Host.Run(3f);
		Vector3 end = walker.transform.position;
		// Three seconds bring the walker within 0.05 of the last point, and one more second leaves
		// its position unchanged.
		Assert.True(Vector3.Distance(end, points.vectors[2]) < 0.05f);
		Host.Run(1f);
		Assert.Equal(end, walker.transform.position);
	}
}
