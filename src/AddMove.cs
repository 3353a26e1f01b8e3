/*
 * Cycles through a list of movie textures on one renderer, playing each after a one-second delay
 * and advancing on its own when a movie stops. Buttons close the object, step back or forward, or
 * open the link for the current movie. While the delay counts down, every child renderer and
 * collider is hidden; when it ends they are shown again with a scale-up effect. At start the
 * object destroys itself if the profile's FirstShowHistory flag reads false.
 */
using UnityEngine;
using System;

public class AddMove : MonoBehaviour
{
	public Renderer renderScreen;
	/// <summary>
	/// movTexture and links are both indexed by defID, so links needs at least as many entries as
	/// movTexture.
	/// </summary>
	public MovieTexture[] movTexture;
	public String[] links;
	public Int32 defID;
	public Single showFXScaleTo;
	/// <summary>
	/// Start subscribes entries 0 to 4, so five buttons are required; entries 3 and 4 both open the
	/// current link.
	/// </summary>
	public MGUIButton[] buttons;
	
	private Boolean showFx;
	private Single showFxScale;
	private Single pause;
	
	//Используется для инициализации
	private void Start () {
		renderScreen.material.mainTexture = movTexture[defID];
		pause = 1;
		Show = false;
		buttons[0].eventPushOnButton += ButClose;
		buttons[1].eventPushOnButton += ButBack;
		buttons[2].eventPushOnButton += ButNext;
		buttons[3].eventPushOnButton += ButDownload;
		buttons[4].eventPushOnButton += ButDownload;
		
		if(!Profile.GetBool(Profile.Keys.FirstShowHistory, true)) Destroy(gameObject);
	}

	//Update is called once per frame
	private void Update () {
		// Auto-advance waits until the delay is over and the current movie is no longer playing.
		if (pause <= 0 && !movTexture[defID].isPlaying) NextMove();
		if (pause > 0) {
			pause -= Time.deltaTime;
			// When the countdown crosses zero, the screen is shown, the movie starts and the scale
			// effect restarts from zero.
			if (pause <= 0) {
				Show = true;
				movTexture[defID].Play();
				ShowFX();
			}
		}
		ShowFXCikl();
	}
	
	//Вперёд
	private void NextMove ()
	{
		movTexture[defID].Stop();
		// Wraps forward: with three movies, defID 2 becomes 0.
		if (++defID == movTexture.Length) defID = 0;
		renderScreen.material.mainTexture = movTexture[defID];
		pause = 1;
		Show = false;
	}
	
	//Назад
	private void BackMove ()
	{
		movTexture[defID].Stop();
		// Wraps backward: defID 0 becomes the last index.
		if (--defID < 0) defID = movTexture.Length - 1;
		renderScreen.material.mainTexture = movTexture[defID];
		pause = 1;
		Show = false;
	}
	
	//Закрытие
	private void ButClose (MGUIButton b) {
		Destroy(gameObject);
	}
	
	//Назад
	private void ButBack (MGUIButton b) {
		BackMove();
		// A button step replaces the one-second delay set by BackMove with 0.2 seconds.
		pause = 0.2f;
	}	
	//Вперёд
	private void ButNext (MGUIButton b) {
		NextMove();
		pause = 0.2f;
	}
	
	//Открыть магазин
	private void ButDownload(MGUIButton mgb)
	{
		Application.OpenURL(links[defID]);
	}
	
	//Вывод элемента на экран со спецэффектом
	//==============================================================
	private void ShowFX ()
	{
		showFx = true;
		showFxScale = 0;
		transform.localScale = new Vector3(showFxScale, showFxScale, showFxScale);
	}
	
	private void ShowFXCikl ()
	{
		if (showFx == true){
			// Lerp closes a fraction of 3 times deltaTime of the gap each frame, about 5 percent
			// at 60 fps, so the scale only nears the target and the effect ends within 0.1 of it.
			showFxScale = Mathf.Lerp(showFxScale, showFXScaleTo, 3 * Time.deltaTime);
			transform.localScale = new Vector3(showFxScale, showFxScale, showFxScale);
			if (showFxScale >= showFXScaleTo - 0.1f) {
				showFx = false;
			}
		}
	}
	
	//==============================================================
	private Boolean Show {
		set {
			Renderer[] rs = GetComponentsInChildren<Renderer>();
			foreach (Renderer r in rs) {
				r.enabled = value;
			}
			Collider[] cs = GetComponentsInChildren<Collider>();
			foreach (Collider c in cs) {
				c.enabled = value;
			}
		}
	}
}
