/*
 * Once at Start, sets this UI Image's sprite for level ButtonID from the saved flags: locked,
 * ended fast or ended. A level that is open but not ended overrides the fast-end sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class SLMetkaLevel : MonoBehaviour {
	public int ButtonID;
	public Sprite matEndLevel;
	public Sprite matMaxEndLevel;
	public Sprite matCloseLevel;
	public Sprite matNotEndLevel;
	
	void Start () {
		Image image = this.gameObject.GetComponent<Image>();
		if (Profile.GetLineBool(Profile.Keys.LevelOpen)[ButtonID]) {
			if (Profile.GetLineBool(Profile.Keys.LevelFastEnd)[ButtonID]) {
				image.sprite = matMaxEndLevel;
			}
			else {
				image.sprite = matEndLevel;
			}
			if (!Profile.GetLineBool(Profile.Keys.LevelEnd)[ButtonID]) {
				image.sprite = matNotEndLevel;
			}
		}
		else {
			image.sprite = matCloseLevel;
		}
	}
}
