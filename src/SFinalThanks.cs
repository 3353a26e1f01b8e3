using UnityEngine;
using UnityEngine.UI;

public class SFinalThanks : MonoBehaviour {
	public Text text;
	private float timer;

	// Use this for initialization
	void Start () {
		text.text = Localization.GetText("END_T");
		
	}
	
	// Update is called once per frame
	void Update () {
		timer += Time.deltaTime;
		// Keys are ignored for the first two seconds; after ten the scene moves on by itself.
		if (timer >= 2) {
			if (Input.anyKey) {
				ScreenFade.SwitchScene(Scenes.NameBonus, true);
			}
		}
		if (timer >= 10) {
			ScreenFade.SwitchScene(Scenes.NameBonus, true);
		}
	}
}
