/*
 * Runs the level-select screen. Start colours each level button from the saved flags, places the
 * rotating marker and the camera on the last open level, releases train stoppers up to it and
 * loads the localized labels. Clicking a book moves the marker, and 0.1 s later Update shows that
 * level's info panel. A second click within 0.3 s plays the level. Update also eases the camera
 * toward moveCamX, which the arrow buttons change and which is clamped to the range 0 to 16.93.
 */
using UnityEngine;
using UnityEngine.UI;

public class SLScene : MonoBehaviour {
	public Image[] buttons;
	public Button[] buttonsMenu;
	public Sprite sEndLevel;
	public Sprite sMaxEndLevel;
	public Sprite sCloseLevel;
	public Sprite sNotEndLevel;
	public Transform trLevelMetka;
	public GameObject trLevelInfo;

	public Image levelScreen;
	public Sprite[] levelTextures;
	public Image levelStar;
	public Text levelTextExpert;
	public Text levelTextEnd;
	public Text levelNomber;
	public Text levelScoreTitle;
	public Text levelScores;
	public Text levelScoresAll;
	public Text selectLevel;

	// Camera
	public Button butMoveL;
	public Button butMoveR;
	
	private int selectClickBook;
	private bool showBook;
	private bool showingBook;
	private float showBookTimer;
	private int showBookId = -1;

	private bool hidenButOnHelp;
	
	private bool moveCam;
	private bool moveCamTo;
	private float moveCamX;

	private bool dablClick;
	private float dablClickTime;

	// Other text
	public Text txtButPlay;
	public Text txtButBack;

	// Trains
	public TrainStopper[] stopers;

	private string[] texts = new string[8];

	// Use this for initialization
	void Start () {
		// The flag arrays are indexed by level, and open.Length drives the loop, so buttons needs
		// at least that many entries.
		bool[] open = Profile.GetLineBool(Profile.Keys.LevelOpen);
		bool[] fastEnd = Profile.GetLineBool(Profile.Keys.LevelFastEnd);
		bool[] end = Profile.GetLineBool(Profile.Keys.LevelEnd);
		for (int i = 0; i < open.Length; i++) {
			if (open[i]) {
				if (fastEnd[i]) {
					buttons[i].sprite = sMaxEndLevel;
				}
				else {
					buttons[i].sprite = sEndLevel;
				}
				if (!end[i]) {
					buttons[i].sprite = sNotEndLevel;
				}
			}
			else {
				buttons[i].sprite = sCloseLevel;
			}
		}
		
		buttonsMenu[0].gameObject.SetActive(false);
		buttonsMenu[1].gameObject.SetActive(false);
		hidenButOnHelp = true;
		// If the flag reads true, the history dialog is ended at once and the menu buttons are
		// shown. Otherwise the flag is stored so later visits take that branch, and Update reveals
		// the buttons once the dialog stops playing.
		if (Profile.GetBool(Profile.Keys.FirstShowHistorySelectLevel, true)) {
			HistoryDialogController._this.End();
			buttonsMenu[0].gameObject.SetActive(true);
			buttonsMenu[1].gameObject.SetActive(true);
			hidenButOnHelp = false;
		}
		else {
			Profile.SetBool(Profile.Keys.FirstShowHistorySelectLevel, true, true);
		}
		
		Show = false;
		
		// Show просто открытый уровень
		bool[] levelOpen = Profile.GetLineBool(Profile.Keys.LevelOpen);
		// Finds the last open level. The loop stops at the first locked level and takes the index
		// before it, or takes the final index when every level is open. Example: open = T,T,F
		// gives showBookId 1.
		for (int i = 0; i < levelOpen.Length; i++) {
			if (!levelOpen[i] || i == (levelOpen.Length - 1)) {
				if (levelOpen[i] && i == (levelOpen.Length - 1)) {
					i++;
				}
				showBookId = i - 1;
				trLevelMetka.position = buttons[showBookId].transform.position;
				break;
			}
		}
		
		SLTrain.SetStartTrainTime(showBookId);
		// Stoppers before the marked level are released. Stopper 49 is released only once level
		// index 49 is ended.
		for (int i = 0; i < showBookId; i++) {
			stopers[i].activate = false;
		}
		if (end[49]) {
			stopers[49].activate = false;
		}

		texts[0] = Localization.GetText("LEVEL-PASSED");
		texts[1] = Localization.GetText("EXPERT");
		texts[2] = Localization.GetText("LEVEL-LOCKED");
		texts[3] = Localization.GetText("LEVEL-NOT-COMPLETED");
		texts[4] = Localization.GetText("SCORE");
		texts[5] = Localization.GetText("LEVEL-TOTAL");
		texts[6] = Localization.GetText("GAME-TOTAL");
		texts[7] = Localization.GetText("LEVEL");

		selectLevel.text = Localization.GetText("SELECT-LEVEL");
		txtButPlay.text = Localization.GetText("PLAY");
		txtButBack.text = Localization.GetText("MENU");
		levelScoreTitle.text = texts[4];
		levelTextExpert.text = texts[1];

		// The camera target is the book's x plus 1.83, clamped to 0 to 16.93, so a book at x = 5
		// gives 6.83. Start sets the camera there directly, and Update then only eases it.
		float tX = buttons[showBookId].transform.localPosition.x;
		tX += 1.83f;
		if (tX < 0){tX = 0;}
		if (tX > 16.93f){tX = 16.93f;}
		moveCamX = tX;
		
		transform.position = new Vector3(
			tX,
		    transform.localPosition.y,
		    transform.localPosition.z
			);
	}
	
	// Update is called once per frame
	void Update () {
		if (hidenButOnHelp && !HistoryDialogController._this.isPlaying) {
			hidenButOnHelp = false;
			buttonsMenu[0].gameObject.SetActive(true);
			buttonsMenu[1].gameObject.SetActive(true);
		}
		
		// The panel appears 0.1 s after a click, starts tilted 7 degrees on Z, and is lerped
		// upright while showingBook is set.
		if (showBook) {
			showBookTimer += Time.deltaTime;
			if (showBookTimer >= 0.1f) {
				showBook = false;
				trLevelInfo.transform.localEulerAngles = new Vector3(0, 0, 7);
				ShowBookInfo(showBookId);
			}
		}
		if (showingBook) {
			trLevelInfo.transform.localEulerAngles = Vector3.Lerp(trLevelInfo.transform.localEulerAngles, new Vector3(0, 0, 0), 10 * Time.deltaTime);
		}
		
		trLevelMetka.Rotate(0, 0, -Time.deltaTime*15);
		
		transform.position = new Vector3(
			Mathf.Lerp(transform.position.x, moveCamX, 3 * Time.deltaTime),
		    transform.localPosition.y,
		    transform.localPosition.z
			);
		MoveCamera();

		// The double-click window closes 0.3 s after the first click.
		if (dablClick) {
			dablClickTime += Time.deltaTime;
			if (dablClickTime > 0.3f) {
				dablClick = false;
			}
		}
	}
	
	private void MoveCamera() {
		if (moveCam) {
			// When moveCamTo is true, x increases. A held arrow moves the target 2.5 units per
			// second.
			if (moveCamTo) {
				moveCamX += 2.5f * Time.deltaTime;
			}
			else {
				moveCamX -= 2.5f * Time.deltaTime;
			}
			if (moveCamX < 0) {moveCamX = 0;}
			if (moveCamX > 16.93f) {moveCamX = 16.93f;}
		}
		
		// Each arrow button is disabled when the target reaches its end of the range.
		if (moveCamX <= 0) {
			butMoveL.interactable = false;
		}
		else {
			butMoveL.interactable = true;
		}
		if (moveCamX >= 16.93f) {
			butMoveR.interactable = false;
		}
		else {
			butMoveR.interactable = true;
		}
	}
	
	public void MoveCameraCursorOnButton(bool left) {
		moveCamTo = left;
		moveCam = true;
	}
	
	public void MoveCameraCursorOutButton(bool left) {
		moveCamTo = left;
		moveCam = false;
	}
	
	public void MoveCameraClickButton(bool left) {
		if (left) {
			// A click nudges the target by 0.7 units, clamped the same way as the held motion.
			moveCamX += 0.7f;
		}
		else {
			moveCamX -= 0.7f;
		}
		if (moveCamX < 0) {moveCamX = 0;}
		if (moveCamX > 16.93f) {moveCamX = 16.93f;}
	}
	
	public void ClickClose() {
		Show = false;
	}
	
	private void ShowBookInfo(int id) {
		Show = true;
		levelScoreTitle.enabled = true;
		levelNomber.text = texts[7] + " " + (id+1);
		levelScores.text = texts[5] + " " + Scores.GetScoresOnLevel(id+1);
		levelScoresAll.text = texts[6] + " " + Profile.GetInt(Profile.Keys.PlayerScores);
		levelScreen.sprite = levelTextures[id];
		// The star and the expert label show only for fast-ended levels. Locked levels use the
		// texture at index 50, so levelTextures needs 51 entries.
		levelStar.enabled = levelTextExpert.enabled = Profile.GetLineBool(Profile.Keys.LevelFastEnd)[id];	
		bool locked = !Profile.GetLineBool(Profile.Keys.LevelOpen)[id];
		bool unfinished = !Profile.GetLineBool(Profile.Keys.LevelEnd)[id];
		if (locked) {
			levelScreen.sprite = levelTextures[50];
		}
		levelTextEnd.text = texts[0];
		if (locked) {
			levelTextEnd.text = texts[2];
		}
		else {
			if (unfinished) {
				levelTextEnd.text = texts[3];
			}
		}
		// The play button, buttonsMenu[1], is hidden for locked levels.
		if (locked) {
			buttonsMenu[1].gameObject.SetActive(false);
		}
		else {
			buttonsMenu[1].gameObject.SetActive(true);
		}
		// Scores are blanked unless the level is both open and ended.
		if (locked || unfinished) {
			levelScores.text = string.Empty;
			levelScoresAll.text = string.Empty;
			levelScoreTitle.enabled = false;
		}
		// Stored one-based and read back through GetSelectBook.
		selectClickBook = id+1;
	}
	
	public void ClickLevel(int id) {
		if (!HistoryDialogController._this.isPlaying) {
			// This block is skipped only when the same book is clicked while its panel is showing
			// and a delay is still pending. Otherwise the marker moves and the 0.1 s delay
			// restarts. The old panel is hidden first only when the book changes.
			if (showBookId != id || !showingBook || !showBook) {
				trLevelMetka.position = buttons[id].transform.position;
				showBook = true;
				showBookTimer = 0;
				if (showBookId != id) {
					Show = false;
				}
				showBookId = id;
			}
			
			// The first click opens the window, and a second click inside it plays the level if it
			// is open.
			if (!dablClick) {
				dablClick = true;
				dablClickTime = 0;
			}
			else {
				if (Profile.GetLineBool(Profile.Keys.LevelOpen)[id]) {
					ClickPlay();
				}
			}
		}
	}

	public int GetSelectBook {
		get { return selectClickBook; }
	}

	public void ClickPlay() {
		if (Scenes.DEMO_MODE) {
			// In demo mode, levels past DEMO_COUNT_LEVEL lead to the demo screen instead.
			if (showBookId+1 > Scenes.DEMO_COUNT_LEVEL) {
				BlockButtons();
				ScreenFade.SwitchScene(Scenes.NameDemoSpecialScreen, true);
				return;
			}
		}
		
		// Load and Start level
		ControllerMusic.StopSmooth();
		// Scene names are one-based, so showBookId 4 loads Level5.
		ScreenFade.SwitchScene("Level" + (showBookId+1), true);
		BlockButtons();
	}

	public void ClickBack() {
		ScreenFade.SwitchScene(Scenes.NameMenu);
		ControllerMusic.StopSmooth();
		BlockButtons();
	}

	private void BlockButtons() {
	}
	
	private bool Show {
		// Hiding also blanks the number and score texts, so the next panel starts empty.
		set {showingBook = value; trLevelInfo.SetActive(value);
			if (!value) {
				levelNomber.text = string.Empty;
				levelScores.text = string.Empty;
				levelScoresAll.text = string.Empty;
			}
		}
	}
}
