/*
 * Drives a set of mesh animations by index, for example per job phase.
 */
using UnityEngine;

public class JobBuildingAnimation : MonoBehaviour {

	public MeshListAnimation[] listAnimation;
	public bool showOnPlay;

	/// <summary>
	/// Stopping an animation also rewinds its frames; with showOnPlay, the animation is visible
	/// only while it plays.
	/// </summary>
	public void Play(int list, bool play) {
		listAnimation[list].Play = play;
		if (play == false) {
			listAnimation[list].ResetFrames();
		}
		if (showOnPlay) {
			listAnimation[list].Show = play;
		}
	}

	public void Show(int list, bool flag) {
		listAnimation[list].Show = flag;
	}
}
