using UnityEngine.SceneManagement;


public class Scenes 
{
	// имена сцен
	public static string NameMenu = "Menu";
	public static string NameHistory = "History1";
	public static string NameFinal = "Final";
	public static string NameFinalThanks = "FinalThanks";
	public static string NameSelectLevel = "SelectLevel";
	public static string NameDemoSpecialScreen = "DemoSpecialScreen";
	public static string NameBonus = "Bonus";
	public static string NameSceneSelectLanguage = "SceneSelectLanguage";
	public static string NameClicker = "Clicker";
	public static string NameClickerFinal = "ClickerFinal";
	
	// Демоверсия
	public static bool DEMO_MODE = false;
	//доступно уровней(не уровень последний)
	public static int DEMO_COUNT_LEVEL = 7;

	// Определяет какой уровень в слудующий раз присвоится кнопке
	public static int bonusNextLevel;


	// Загружает слудующий уровень
	public static void NextLevelScene () {
		// получаем номер текущего уровня
		int level = GetNomberLevel ();
		
		// проверка если демоверсия
		if (DEMO_MODE && level >= DEMO_COUNT_LEVEL) {
			ScreenFade.SwitchScene(NameDemoSpecialScreen);
		} else {
			// делаем финал или переключаемся
			if(level == Profile.MAX_LEVEL) {
				// Level 50 is the last; finishing it leads to the final scene.
				ScreenFade.SwitchScene(NameFinal);	
			} else {
				// сколько всего уровней есть доступно
				int unlocket = 0;
				
				// сколько бонусов доступно
				int bonuses = 0;
				
				// проверяем какие уровни открыты и находим переходный уровень метки
				bool[] b = Profile.GetLineBool (Profile.Keys.LevelEnd);
				bool[] s = Profile.GetLineBool (Profile.Keys.LevelFastEnd);
				
				// Each level finished in time earns one bonus, and each finished level except the
				// last earns one more; b must be at least as long as s.
				for(int i = 0; i < s.Length; i++) {
					// если пройден быстрый уровень тогда прибавляем
					if(s[i]) {
						unlocket ++;
					}
					
					
					// проверка закрытых и синих (проверка на последний уровень)
					if(b[i] && i < s.Length - 1){
						unlocket ++;
					}
				}
				
				// если доступно больше 99 ставим 99
				if(unlocket > 99) unlocket = 99;
				
				// сколько бонусов использовано
				int usedBonuses = 0;
				int[] idBonuses = Profile.GetLineInt(Profile.Keys.BonusBuilds);
				for(int i = 0; i < idBonuses.Length; i++) {
					usedBonuses += idBonuses[i];
				}
				
				// если есть доступные бонусы переключаем иначе дальше идем
				if(unlocket - usedBonuses > 0) {
					bonusNextLevel = level + 1;
					ScreenFade.SwitchScene(NameBonus, false);
				} else {
					ScreenFade.SwitchScene("Level" + (level + 1));
				}
			}
		}
	}

	// cохранение всех данных для level и profile
	public static void SaveDataLevel () {
		// получаем номер текущего уровня
		int level = GetNomberLevel ();

		// Progress lists are 0-based with length 50, so level N is stored at index N-1; index N
		// unlocks the next level.
		Profile.SetLineBool (Profile.Keys.LevelEnd, level - 1, true, Profile.MAX_LEVEL);


		// если этот уровень не разблочен то разблочиваем (но не последний)
		if (level != Profile.MAX_LEVEL && Profile.GetLineBool (Profile.Keys.LevelOpen) [level] == false) {
			Profile.SetLineBool (Profile.Keys.LevelOpen, level, true, Profile.MAX_LEVEL);
		}

		// заносим индификатор об уровне в пройден уровень (не проверяем на чит)
		// КОСТЫЛЬ!!! Если вкл. бесконечная игра - без учёта времени. То проверяем пройденность уровня. Так как на первом уровне небудет перенаправления на бонус
		if ((!Profile.GetBool (Profile.Keys.GameModeNoTime)) || (level == 1)) {
			// In timed mode, and always on level 1, the fast flag is set only when the timer is
			// not in the red zone; in no-time mode, finishing alone sets it.
			if (!Profile.GetLineBool (Profile.Keys.LevelFastEnd) [level - 1] && !GUILevelTimer.GetRedZone ())
				Profile.SetLineBool (Profile.Keys.LevelFastEnd, level - 1, true, Profile.MAX_LEVEL);
		} else {
			if (!Profile.GetLineBool (Profile.Keys.LevelFastEnd) [level - 1])
				Profile.SetLineBool (Profile.Keys.LevelFastEnd, level - 1, true, Profile.MAX_LEVEL);
		}

		// устанавливаем рекордный счет только при победе
		// сносим в базу данных счет этого уровня если это рекорд
		//  поместили записть в базу рекордных очков
		if(Scores.IsLevelRecord ()) {
			Profile.SetLineInt(Profile.Keys.LevelScores, level - 1, Scores.GetScoresOnThisLevel(), Profile.MAX_LEVEL);

			// поместили запись о глобальном счете
			Profile.SetInt (Profile.Keys.PlayerScores, Scores.GetGlobalScores());
		}
	}

	public static bool IsFastEndAllLevel () {
		bool[] s = Profile.GetLineBool (Profile.Keys.LevelFastEnd);
		
		// A byte counter is enough here, since the lists hold 50 entries.
		byte endc = 0;
		
		foreach(bool a in s) {
			if(a)
				endc++;
		}

		if(endc >= Profile.MAX_LEVEL)
			return true;
		else 
			return false;
	}

	// получает номер уровня из имени активной сцены
	public static int GetNomberLevel () {
		// получаем название текущео сцены из активной
		string thisScene = SceneManager.GetActiveScene ().name;
		
		// формируем чистый слоай из числа
		string to = string.Empty;
		
		// формируем чистый слоай из числа
		for(int i = 5; i < thisScene.Length; i ++) {
			to += thisScene[i];
		}
		
		// возвращаем номер
		return int.Parse (to);
	}
}
