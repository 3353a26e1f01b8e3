using UnityEngine;
using UnityEngine.UI;

public class SceneSelectLanguage : MonoBehaviour {

	// текст
	public Text text;

	// апретить двойное нажатие
	private bool isClick;

	//  Use this for initialization
	void Start () {
		text.text = Localization.GetText("SEL-LANG");
		// Records that the language screen has been shown, so IsLoadScene returns false from then
		// on.
		Profile.SetBool(Profile.Keys.MultilanguageShowSelectScene, true, false);
	}

	//  клик по флажку
	public void ClickOnFalg (int id) {
		// Guards against a second tap starting a second scene switch while the fade runs.
		if(!isClick) {
			isClick = true;
			Profile.SetInt(Profile.Keys.MultilanguageTicLang, id, false);

			// переход в главное меню
			ScreenFade.SwitchScene(Scenes.NameMenu);
		}
	}

	public static bool IsLoadScene () {
		// получаем данные первого запуска мультиязычности
		bool result = Profile.GetBool(Profile.Keys.MultilanguageShowSelectScene, false);

 		// The selection screen is needed only in a multi-language build that has not shown it yet.
 		if(Localization.IsMultiLangBuild() && !result)
			return true;

		return false;
	}
}
