/*
 * Fills six feature labels and three button labels with localized text at start, and goes back to
 * the menu scene through ScreenFade when Back is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneDemoSpecialScreen : MonoBehaviour
{
	/// <summary>
	/// textBut needs at least three entries and textFeatures at least six, to match the indexes
	/// used in Start.
	/// </summary>
	public Text[] textBut;
	public Text[] textFeatures;
	
	private void Start ()
	{
		textFeatures[0].text = Localization.GetText("Features1");
		textFeatures[1].text = Localization.GetText("Features2");
		textFeatures[2].text = Localization.GetText("Features3");
		textFeatures[3].text = Localization.GetText("Features4");
		textFeatures[4].text = Localization.GetText("Features5");
		textFeatures[5].text = Localization.GetText("Features6");
		textBut[0].text = Localization.GetText("OUR-GAMES");
		textBut[1].text = Localization.GetText("BUY-NOW");
		textBut[2].text = Localization.GetText("BACK");
	}
	
	public void Back ()
	{
		ScreenFade.SwitchScene(Scenes.NameMenu, false);
	}
}
