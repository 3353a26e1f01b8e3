/*
 * Drives one 3D book on the level-select screen. Start picks the book's material from the saved
 * level flags. Update eases the book forward and slightly larger while it is hovered or while
 * SceneSelectLevel reports it as selected, and eases it back otherwise. Hovering is ignored while
 * the history dialog is playing.
 */
using UnityEngine;

public class SLBookButton : MGUIButton {
	public Transform bookTransform;
	public Material matEndLevel;
	public Material matMaxEndLevel;
	public Material matCloseLevel;
	public Material matNotEndLevel;
	public Renderer metka;

	private Vector3 startPosition;
	private Vector3 moveStep = new Vector3(0, 0, 0.01f);
	private Vector3 startScale;
	private Vector3 scaleStep = new Vector3(0.1f, 0.1f, 0.1f);
	private bool hovered;
	
	protected override void Start() {
		base.Start();
		startPosition = bookTransform.localPosition;
		startScale = bookTransform.localScale;
		// The flags are indexed by ButtonID. A level that is open but not ended gets
		// matNotEndLevel, which overrides the fast-end choice made just above.
		if (Profile.GetLineBool(Profile.Keys.LevelOpen)[ButtonID]) {
			if (Profile.GetLineBool(Profile.Keys.LevelFastEnd)[ButtonID]) {
				bookTransform.GetComponent<Renderer>().material = matMaxEndLevel;
			}
			else {
				bookTransform.GetComponent<Renderer>().material = matEndLevel;
			}
			if (!Profile.GetLineBool(Profile.Keys.LevelEnd)[ButtonID]) {
				bookTransform.GetComponent<Renderer>().material = matNotEndLevel;
			}
		}
		else {
			bookTransform.GetComponent<Renderer>().material = matCloseLevel;
		}
	}
	
	protected override void Update() {	
		base.Update();
		// Lerp with 3 * deltaTime closes a fixed share of the remaining gap each frame, about 5%
		// at 60 fps, so the motion slows as it nears its target.
		if (hovered) {
			bookTransform.localPosition = Vector3.Lerp(bookTransform.localPosition, startPosition + moveStep, 3 * Time.deltaTime);
			bookTransform.localScale = Vector3.Lerp(bookTransform.localScale, startScale + scaleStep, 3 * Time.deltaTime);
		}
		else if (SceneSelectLevel._this.GetSelectBook-1 != ButtonID) {
			bookTransform.localPosition = Vector3.Lerp(bookTransform.localPosition, startPosition, 4 * Time.deltaTime);
			bookTransform.localScale = Vector3.Lerp(bookTransform.localScale, startScale, 4 * Time.deltaTime);
		}		
		if (SceneSelectLevel._this.GetSelectBook-1 == ButtonID) {
			bookTransform.localPosition = Vector3.Lerp(bookTransform.localPosition, startPosition + moveStep, 3 * Time.deltaTime);
			bookTransform.localScale = Vector3.Lerp(bookTransform.localScale, startScale + scaleStep, 3 * Time.deltaTime);
		}
	}
		
	public override void CursorOnButton() {
		if (!HistoryDialogController._this.isPlaying) {
			base.CursorOnButton();
			hovered = true;
		}
	}
	
	public override void CursorOutButton() {
		if (!HistoryDialogController._this.isPlaying) {
			base.CursorOutButton();
		}
		// This is cleared even while the dialog plays, so moving the cursor off a book always
		// drops its hover state.
		hovered = false;
	}

	public bool ShowMetka {
		set {metka.enabled = value;}
	}
}
