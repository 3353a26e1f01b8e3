using UnityEngine;


using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneSelectLevel : MonoBehaviour {

	// кнопки переходов
	public Button[] buttons;

	// кнопки книжек уровней
	public MGUIButton[] buttonsBooks;

	// метка уровня
	public Transform trLevelMetka;

	// гуи инфо о уровне
	public GameObject trLevelInfo;

	// режим экрана
	public Image levelScreen;

	// текстуры уровней
	public Sprite[] levelTextures;

	// краска
	public Image levelStar;
	
	// текст о прохождении времени уровня
	public Text levelTextExpert;
	
	// лицо счета
	public Text levelTextEnd;
	
	// лицо номер
	public Text levelNomber;
	
	// счет звездочка
	public Text levelScoreTitle;
	
	// счет
	public Text levelScores;
	public Text levelScoresAll;
	
	// выберите уровень
	public Text selectLevel;
	// клик
	private int selectClickBook;

	// TEXT
	private string[] texts = new string[8];

	// кука нажатия
	private bool showBook;

	// кука нажатия
	private bool showingBook;

	// id котороый сейчас нажат
	private int showBookId = -1;

	// таймер
	private float showBookTimer;

	// скрыть кнопки вначале А нет вдруг чего будет километр
	private bool hidenButOnHelp;

	// првый уровень пройден
	private bool firstLevelEnd;

	// текст кнопок
	public Text txtButPlay, txtButBack;

	// id кнопки текущей книжки
	public SLBookButton oldBook;

	// статический класс
	public static SceneSelectLevel _this;

	// деструктор класса
	void OnDestroy () {_this = null;}
	
	// уст методов
	void Awake () {
		// уст статического класса
		_this = this;
	}
	
	//  Use this for initialization
	void Start () {
		#region Первый уровень открыт или нет

		// узнаем открыт или нет первый уровень
		firstLevelEnd = Profile.GetLineBool (Profile.Keys.LevelEnd, true)[0];

		#endregion

		#region Левая кнопка и правая

		// скрываем пока не покажем что как работает
		buttons[0].gameObject.SetActive (false);
		// Both buttons stay hidden until the intro dialog ends; Update shows them again once
		// HistoryDialogController stops playing.
		buttons[1].gameObject.SetActive (false);
		hidenButOnHelp = true;

		#endregion

		#region Клики на кнопки

		// ставим подписки
		foreach (MGUIButton button in buttonsBooks) {
			button.eventPushOnButton += ClickBook;
		}

		#endregion


		#region История первый запуск

		// если подсказка уже показывалась, пропускаем её
		if (Profile.GetBool(Profile.Keys.FirstShowHistorySelectLevel, true))
		{
			// завершаем диалог подсказки
			HistoryDialogController._this.End();
			// показываем кнопки
			buttons[0].gameObject.SetActive (true);
			// The intro was seen before, so the dialog ends at once and the buttons come back
			// immediately.
			buttons[1].gameObject.SetActive (true);
			hidenButOnHelp = false;
		} else {
			// даем знать что первый запуск был
			Profile.SetBool(Profile.Keys.FirstShowHistorySelectLevel, true);
		}

		#endregion

		#region Деинициализация gui

		// скрываем инфо о книжке
		Show = false;

		#endregion

		#region Показываем кнопку последнего уровня

		// получаем инфо от пути
		bool[] l = Profile.GetLineBool (Profile.Keys.LevelOpen, true);

		// даем айдишник между тем что было и что стало
		for(int i = 0; i < l.Length; i++) {
			// если была не открыта 
			if(!l[i] || i == l.Length - 1) {

				// если был последний
				if(l[i] && i == l.Length - 1) {
					// для верности пересечения
					i++;
				}

				// присваиваем айдишник
				showBookId = -1 + i;
						
				// отображаем
				oldBook = (SLBookButton)buttonsBooks[showBookId];
				// Marks the last open book: the loop stops at the first locked level and uses the
				// one before it, and if every level is open, i is pushed past the end so the last
				// book is marked. If level 1 is locked, showBookId becomes -1 and the array index
				// is out of range.
				oldBook.ShowMetka = true;

				// тема закрыла
				break;
			}
		}

		#endregion


		#region инитим TEXT

		// инитим TEXT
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
		txtButBack.text = Localization.GetText("BACK");

		levelScoreTitle.text = texts[4];
		levelTextExpert.text = texts[1];

		#endregion
	}

	#region Обновления

	void Update () {
		// The dialog is checked every frame until it finishes, then the buttons are shown once.
		if (hidenButOnHelp && !HistoryDialogController._this.isPlaying)
		{
			hidenButOnHelp = false;
			buttons[0].gameObject.SetActive (true);
			buttons[1].gameObject.SetActive (true);
		}
		// если контрол показа активен 
		if(showBook) {
			// Book info opens 0.1 s after the click; it starts tilted 7 degrees and eases flat
			// while showingBook is set.
			if((showBookTimer += Time.deltaTime) >= 0.1f) {
				// показ книжки отключаем
				showBook = false;

				// позиция
				trLevelInfo.transform.localEulerAngles = new Vector3(0, 0, 7);

				// показываем инфо
				ShowBookInfo(showBookId);
			}
		}

		// показ книги открывание
		if(showingBook) {
			trLevelInfo.transform.localEulerAngles = Vector3.Lerp(trLevelInfo.transform.localEulerAngles, new Vector3(0, 0, 0), 10 * Time.deltaTime);
		}
	}

	#endregion

	// Показать инфо о книжке
	private void ShowBookInfo (int id) {
		Show = true;
		
		// делаем много инфо о том что открыта книжка
		levelNomber.text = texts[7] + " " + (id + 1).ToString();
		// Scores are looked up by 1-based level number, while the arrays below use the 0-based id.
		levelScores.text = texts[5] + " " + Scores.GetScoresOnLevel(id + 1).ToString();
		levelScoresAll.text = texts[6] + " " + Profile.GetInt(Profile.Keys.PlayerScores).ToString();
		
		// текстура книжки по заготовке
		levelScreen.sprite = levelTextures[id];
	
		// текст о том что был пройден уровень а время
		levelStar.enabled = levelTextExpert.enabled = levelScoreTitle.enabled = Profile.GetLineBool (Profile.Keys.LevelFastEnd)[id];
		
		// сопять инфо 
		bool locket = !Profile.GetLineBool (Profile.Keys.LevelOpen)[id];
		bool noEnd = !Profile.GetLineBool (Profile.Keys.LevelEnd)[id];
		
		// если закрыт то покажем зачерненную текстуру
		if(locket) {
			// Index 40 is the darkened sprite for locked levels, so levelTextures needs at least
			// 41 entries.
			levelScreen.sprite = levelTextures[40];
		}


		// делаем логику показа текста
		levelTextEnd.text = texts[0];
		
		// если заблочен
		if(locket) {
			levelTextEnd.text = texts[2];
		} else if(noEnd) {// если не завершен
			levelTextEnd.text = texts[3];
		}

		// показываем кнопку перехода на уровнень если он не заблочен
		if(locket) {
			// Play is shown only for open levels.
			buttons[1].gameObject.SetActive(false);
		} else {
			buttons[1].gameObject.SetActive(true);
		}
		
		// отключаем результат и очки
		if(locket || noEnd) {
			levelScores.text = string.Empty;
			levelScoresAll.text = string.Empty;
		}

		// выбранный уровень
		selectClickBook = id + 1;
	}

	// Клик на кнопку книжку
	private void ClickBook (MGUIButton b) {
		// Clicks are ignored while the intro dialog plays, and a click on the book that is already
		// open does nothing.
		if(!HistoryDialogController._this.isPlaying)
			if(showBookId != b.ButtonID || !showingBook) {
				// выключаем метку у старой книжки
				if(oldBook != null)
					oldBook.ShowMetka = false;

				// move mark
				SLBookButton butBook = (SLBookButton)b;
				oldBook = butBook;
				butBook.ShowMetka = true;
				// показываем метку книжки
				butBook.ShowMetka = true;

				// передвигаем метку
				trLevelMetka.localPosition = new Vector3(butBook.bookTransform.position.x, butBook.bookTransform.position.y, butBook.bookTransform.position.z + 0.1f);

				// делаем плавный показ
				showBook = true;
				// Restarts the open delay and hides the old info until the timer in Update runs
				// out.
				showBookTimer = 0;

				// делаем инфо кукой
				Show = false;

				// ставим уровень выбранного
				showBookId = b.ButtonID;
		}
	}

	// получаем выбранный уровень книжка
	public int GetSelectBook {
		get { return selectClickBook; }
	}

	// кнопка перехода на левел
	public void ClickPlay () {
		// In demo mode, levels past DEMO_COUNT_LEVEL (1-based) go to the demo screen instead.
		if (Scenes.DEMO_MODE && showBookId+1 > Scenes.DEMO_COUNT_LEVEL)
		{
			//выход в мени
			BlockButtons();
			ScreenFade.SwitchScene(Scenes.NameDemoSpecialScreen, true);
			return;
		}
		// плавно останавливаем музыку
		ControllerMusic.StopSmooth();
		ScreenFade.SwitchScene("Level" + (showBookId + 1));

		BlockButtons();
	}
	
	// клик по бэк кнопке
	public void ClickBack () {
		// Once level 1 is completed, Back leads to the bonus scene rather than the menu.
		if(firstLevelEnd){
			ScreenFade.SwitchScene(Scenes.NameBonus, false);
		} else {
			ScreenFade.SwitchScene(Scenes.NameMenu, false);
		}
		BlockButtons();
	}

	/// <summary>
	/// Locks every button after a scene switch starts, so a second click cannot switch again.
	/// </summary>
	private void BlockButtons()
	{
		foreach(Button b in buttons) {
			b.interactable = false;
		}
		foreach(MGUIButton b in buttonsBooks) {
			b.BlockButton = true;
		}
	}
	

	// скрыть инфо и показать книжку
	private bool Show {
		set {
			showingBook = value;
			// gui
			trLevelInfo.SetActive (value);
			// инфо текст
			if(!value) { 
				// Hiding the panel clears its text, so stale scores never flash when it opens
				// again.
				levelNomber.text = string.Empty;
				levelScores.text = string.Empty;
				levelScoresAll.text = string.Empty;
			}
		}
	}
}
