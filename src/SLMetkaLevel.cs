using UnityEngine;
using UnityEngine.UI;

public class SLMetkaLevel : MonoBehaviour {
	public int ButtonID;
	public Sprite matEndLevel;
	public Sprite matMaxEndLevel;
	public Sprite matCloseLevel;
	public Sprite matNotEndLevel;
	
	void Start () {
		Image renderer = this.gameObject.GetComponent<Image>();
		// Same state rules as the book buttons: not-finished overrides the expert and passed
		// sprites.
		if (Profile.GetLineBool(Profile.Keys.LevelOpen)[ButtonID]) {
			if (Profile.GetLineBool(Profile.Keys.LevelFastEnd)[ButtonID]) {
				renderer.sprite = matMaxEndLevel;
			}
			else {
				renderer.sprite = matEndLevel;
			}
			if (!Profile.GetLineBool(Profile.Keys.LevelEnd)[ButtonID]) {
				renderer.sprite = matNotEndLevel;
			}
		}
		else {
			renderer.sprite = matCloseLevel;
		}
	}
}
