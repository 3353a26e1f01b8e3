/*
 * Controls the main menu. Start registers the instance in _this, fills the localized labels, and
 * shows or hides the language and store buttons according to flags. While a UI panel is open,
 * Update slides the button block 500 units down, and it moves the block back to y 0 when the panel
 * closes. The click handlers open panels or switch scenes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneMenuUI : MonoBehaviour {
	public static SceneMenuUI _this;
	public Text[] texts;
	public RectTransform buttons;
	public GameObject butSelLang;
	public bool macButOurGames;
	public bool macFreeVersion;
	public GameObject butOurGames;
	public GameObject butBuyNow;
	public GameObject butAvInMac;

	// UI
	public GameObject icoFree;

	private float buttonsY;
	private float buttonsTo;

	// Use this for initialization
	void Start () {
		// UpdateTextWelcome reads _this, so it works only after this Start has run.
		_this = this;
		buttonsY = 0;
		// The slide-out target is 500 units below the starting height, while the return target is
		// y 0.
		buttonsTo = buttons.localPosition.y - 500;

		texts[0].text = Localization.GetText("PLAY");
		texts[1].text = Localization.GetText("OPTIONS");
		texts[2].text = Localization.GetText("SELECT-PLAYER");
		texts[3].text = Localization.GetText("SELECT-MODE");
		texts[4].text = Localization.GetText("HIGH-SCORES");
		texts[5].text = Localization.GetText("EXIT");
		// Index 6 is kept free for the welcome line set below.
		texts[7].text = Localization.GetText("SEL-LANG");
		texts[8].text = Localization.GetText("OUR-GAMES");
		texts[9].text = Localization.GetText("BUY-NOW");
		
		UpdateTextWelcome();

		if (!Localization.IsMultiLangBuild()) {
			butSelLang.SetActive(false);
		}

		MacVersion();
	}

	private void MacVersion() {
		// All store items are hidden first, and then each flag shows its own set.
		icoFree.SetActive(false);
		butOurGames.SetActive(false);
		butBuyNow.SetActive(false);
		butAvInMac.SetActive(false);

		if (macButOurGames) {
			butOurGames.SetActive(true);
		}
		if (macFreeVersion) {
			butBuyNow.SetActive(true);
			butAvInMac.SetActive(true);
			icoFree.SetActive(true);
		}
	}

	// Update is called once per frame
	void Update () {
		// The block slides out at rate 4 and returns faster, at rate 15.
		if (UIPanel.IsShow) {
			buttons.localPosition = new Vector3(buttons.localPosition.x, Mathf.Lerp(buttons.localPosition.y, buttonsTo, Time.deltaTime * 4), buttons.localPosition.z);
		}
		else {
			buttons.localPosition = new Vector3(buttons.localPosition.x, Mathf.Lerp(buttons.localPosition.y, buttonsY, Time.deltaTime * 15), buttons.localPosition.z);
		}
	}

	public static void UpdateTextWelcome() {
		_this.texts[6].text = Localization.GetText("WELCOME1") + Profile.GetName(Profile.ActiveProfile) + Localization.GetText("WELCOME3");
	}

	public void ClickPlay() {
		// When the game-mode flag reads false, the mode panel opens first. Otherwise the history
		// scene plays once, with its flag being stored, and later clicks go straight to level
		// select.
		if (!Profile.GetBool(Profile.Keys.GameModeFirstOpenPanel, true)) {
			UIPanelLoader.LoadPanel(UIPanels.SelectGameMode, false, 1);			
		}
		else {
			if (!Profile.GetBool(Profile.Keys.FirstShowHistory, true)) {
				Profile.SetBool(Profile.Keys.FirstShowHistory, true, true);
				ScreenFade.SwitchScene(Scenes.NameHistory, false);
			} else {
				ScreenFade.SwitchScene(Scenes.NameSelectLevel, false);
			}
			// Music stops only on the scene-switch paths.
			ControllerMusic.StopSmooth();
		}
	}

	public void ClickOptions() {
		UIPanelLoader.LoadPanel(UIPanels.Options);
	}

	public void ClickSelectPlayer() {
		UIPanelLoader.LoadPanel(UIPanels.Profile);
	}

	public void ClickSelectMode() {
		UIPanelLoader.LoadPanel(UIPanels.SelectGameMode);
	}

	public void ClickRecords() {
		UIPanelLoader.LoadPanel(UIPanels.Scores);
	}

	public void ClickSelLang() {
		UIPanelLoader.LoadPanel(UIPanels.SelectLanguage);
	}

	public void ClickExit() {
		UIPanelLoader.LoadPanel(UIPanels.QuestionExit);
	}

}
