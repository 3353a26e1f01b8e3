/*
 * Stores game settings and per-profile progress in PlayerPrefs. Global values use the key name
 * alone. Per-profile values are prefixed with a profile number, e.g. "2#LevelOpen", and that
 * number comes from ActiveProfile, which is itself a global key. Getters first call Deffault,
 * which writes a default only when the key is missing, so any read on an empty store creates
 * profile 0 and its values. Arrays are kept as strings: bool lines hold one '0' or '1' per entry,
 * and int and long lines hold numbers, each followed by 's', after a leading 's'.
 */
using UnityEngine;

public static class Profile
{
    /// <summary>
    /// The member names form the stored keys, and IsActive compares the numeric values. Renaming a
    /// member therefore loses its saved data, and reordering members changes which keys are
    /// per-profile.
    /// </summary>
    public enum Keys : int
    {
        //настройки игры
        FullScreen = 0,
        ResolutionWidth = 1,
        ResolutionHeight = 2,
        ResolutionWidthInFullScreen = 3,
        ResolutionHeightInFullScreen = 4,
        VolumeMusic = 5,
        VolumeSound = 6,
        //игровой профиль
        //номер активного профиля
        ActiveProfile = 7,
        //массив имен доступных профилей
        PlayerName = 8,
        //открыт ли уровень
        LevelOpen = 9,
        //пройден ли уровень
        LevelEnd = 10,
        //пройден ли уровень за поинты
        LevelFastEnd = 11,
        //очки за уровень
        LevelScores = 12,
        //очки всех уровней
        PlayerScores = 13,
        //предоставлялась ли возможность смотреть истории уровней
        FirstShowHistory = 14,
        FirstShowHistorySelectLevel = 15,
        FirstShowOverFastHistory = 16,
        //пройдена ли игра
        EndGame = 17,
        //игровые настройки
        GameModeFirstOpenPanel = 18,
        GameModeMulticlick = 19,
        GameModeNoTime = 20,
        //мултиязычность
        MultilanguageShowSelectScene = 21,
        MultilanguageTicLang = 22, 
        HelpBonusFirstShow1 = 23,
        HelpBonusFirstShow2 = 24,
        HelpBonusFirstShow3 = 25,
        HelpBonusFirstShow4 = 26, 
        HelpBonusFirstShow5 = 27, 
        HelpBonusFirstShow6 = 28,
        ClickerBuilds = 29,
        ClickerWorkers = 30,
        ClickerControl = 31,
        BonusBuilds = 32,
    }

    /// <summary>
    /// Valid profile numbers are 0 to 9; this also sizes the GetNames array.
    /// </summary>
    const int MAX_PROFILE = 10;



    
	/// <summary>
	/// Length of the LevelOpen, LevelEnd, LevelFastEnd and LevelScores lines, one entry per level.
	/// </summary>
	public const int MAX_LEVEL = 50;

	/// <summary>
	/// Profile name that opens all levels when the LevelOpen default is created.
	/// </summary>
	public const string CHEATCODE = "cheatcode";
	
	
	//если поля нет - оно создается со значением по умолчанию
	static private void Deffault(Keys k, bool activePlayer)
	{
		// Keys with no case below, such as EndGame, get nothing written, so their getters return
		// PlayerPrefs' fallback of 0 or false.
		string key = GetKeyActive(k, activePlayer);
		if(!PlayerPrefs.HasKey(key))
		{
			//Настройки -------------------------------
			
			//FullScreen = 0
			if(k == Keys.FullScreen)
				SetBool(k, true, false);
			//ResolutionWidth = 1
			if(k == Keys.ResolutionWidth) SetInt(k, Display.GetResolutionMax().width, false);
			//ResolutionHeight = 2
			if(k == Keys.ResolutionHeight) SetInt(k, Display.GetResolutionMax().height, false);
			//ResolutionWidthInFullScreen = 3
			if(k == Keys.ResolutionWidthInFullScreen) SetInt(k, Display.GetResolutionMax().width, false);
			//ResolutionHeightInFullScreen = 4
			if(k == Keys.ResolutionHeightInFullScreen) SetInt(k, Display.GetResolutionMax().height, false);
			//VolumeMusic = 5
			if(k == Keys.VolumeMusic) SetFloat(k, 1f, false);
			//VolumeSound = 6
			if(k == Keys.VolumeSound) SetFloat(k, 1f, false);
			//Пофиль----------------------------------------------
			
			//ActiveProfile = 7
			if(k == Keys.ActiveProfile)
			{
				// CreatePlayer sets ActiveProfile before Name, so the ActiveProfile key exists by
				// the time Name reads it and this default does not run again.
				CreatePlayer(Localization.GetText("WELCOME2"), 0);
			}
			if(k == Keys.GameModeFirstOpenPanel) SetBool(k, false, true);
			if(k == Keys.GameModeMulticlick) SetBool(k, true, true);
			if(k == Keys.GameModeNoTime) SetBool(k, false, true);
			if(k == Keys.FirstShowHistory) SetBool(k, false, true);
			if(k == Keys.FirstShowHistorySelectLevel) SetBool(k, false, true);
			
			if(k == Keys.LevelOpen)
			{
				// The line starts as MAX_LEVEL zeros with entry 0 set, so only the first level is
				// open; a profile named CHEATCODE then gets all of them.
				SetLineBool(k, 0, true, MAX_LEVEL, true);
				if(IsCheatcode()) Cheatcode();
			}
			if(k == Keys.LevelEnd) SetLineBool(k, 0, false, MAX_LEVEL, true);
			if(k == Keys.LevelFastEnd) SetLineBool(k, 0, false, MAX_LEVEL, true);
			if(k == Keys.LevelScores) SetLineInt(k, 0,  0, MAX_LEVEL, true);
			if(k == Keys.PlayerScores) SetInt(Keys.PlayerScores, 0, true);
			if(k == Keys.FirstShowOverFastHistory) SetBool(k, false, true);
			// The language keys are written without the profile prefix, matching IsActive.
			if(k == Keys.MultilanguageShowSelectScene) SetBool(k, false, false);
			if(k == Keys.MultilanguageTicLang) SetInt(k, 0, false);
			if(k == Keys.HelpBonusFirstShow1) SetBool(k, false, true);
			if(k == Keys.HelpBonusFirstShow2) SetBool(k, false, true);
			if(k == Keys.HelpBonusFirstShow3) SetBool(k, false, true);
			if(k == Keys.HelpBonusFirstShow4) SetBool(k, false, true);
			if(k == Keys.HelpBonusFirstShow5) SetBool(k, false, true);
			if(k == Keys.HelpBonusFirstShow6) SetBool(k, false, true);
			// Lines of 20, 60 and 14 zero entries for these keys.
			if(k == Keys.ClickerBuilds) SetLineInt(k, 0, 0, 20, true);
			if(k == Keys.ClickerWorkers) SetLineInt(k, 0, 0, 60, true);
			if(k == Keys.ClickerControl) 
			{
				// The first call creates the four-entry line "s0s0s0s0s" and sets entry 0; the
				// second sets entry 1, leaving entries 2 and 3 at 0.
				SetLineInt(k, 0, ClickerController.MONEY, 4, true);
				SetLineInt(k, 1, ClickerController.GOODS, 4, true);
			}
			if(k == Keys.BonusBuilds) SetLineInt(k, 0, 0, 14, true);
		}
	}
	
	#region basePars -------------------------------------------------------------------------------
	
	
   public static void SetBool(Keys k, bool flag, bool activePlayer)
	{
		if(flag) 
		{
			PlayerPrefs.SetInt(GetKeyActive(k,activePlayer), 1);
		}
		else
		{
			PlayerPrefs.SetInt(GetKeyActive(k,activePlayer), 0);
		}
	}
	
	public static bool GetBool(Keys k, bool activePlayer)
	{
		Deffault(k, activePlayer);
		int i = PlayerPrefs.GetInt(GetKeyActive(k, activePlayer));
		// Only a stored 1 reads as true; any other int, including the 0 of a missing key, reads as
		// false.
		if(i == 1) return true;
		else return false;
	}
	
	public static void SetInt (Keys k, int i, bool activePlayer)
	{
		PlayerPrefs.SetInt(GetKeyActive(k,activePlayer), i);
	}
	
	public static int GetInt (Keys k, bool activePlayer)
	{
		Deffault(k, activePlayer);
		return PlayerPrefs.GetInt(GetKeyActive(k,activePlayer));
	}
    //id из 0
    public static int GetInt (Keys k, int id)
    {
        // Reads a given profile's value without running Deffault and returns 0 when that profile
        // has no such key.
        string key = GetKeyActive(k,id);
        if(!PlayerPrefs.HasKey(key)) return 0;
        return PlayerPrefs.GetInt(key);
    }

	public static void SetFloat (Keys k, float f, bool activePlayer)
	{		
		PlayerPrefs.SetFloat(GetKeyActive(k,activePlayer), f);
	}
	
	public static float GetFloat (Keys k, bool activePlayer)
	{
		Deffault(k, activePlayer);
		return PlayerPrefs.GetFloat(GetKeyActive(k,activePlayer));
	}
	
	static private string GetKeyName(Keys k, int nomber)
	{
		// Same "number#Key" form as per-profile keys, e.g. profile 3 gives "3#PlayerName"; used
		// for names and for deleting another profile's data.
		return (nomber.ToString ()+"#"+k.ToString ());
	}
	
	static private string GetKeyActive(Keys k, bool activePlayer)
	{
		// Reading ActiveProfile here runs its Deffault, so building any per-profile key on an
		// empty store first creates profile 0.
		string str = k.ToString();
		//просто если играем за активного игрока, так как у каждого игрока свои настройки
		if(activePlayer) 
			str = ActiveProfile.ToString() +"#"+ k.ToString();
		return str;
	}

    static private string GetKeyActive(Keys k, int id)
    {
        // Matches GetKeyName's format but lets callers address a profile other than the active
        // one.
        return id.ToString() +"#"+ k.ToString();
    }
	
	/// <summary>
	/// The forms without the activePlayer flag take the scope from the key, as Deffault stores it:
	/// the game settings, ActiveProfile and the language keys are global, the rest per profile.
	/// </summary>
	static private bool IsActive(Keys k)
	{
		return k > Keys.ActiveProfile && k != Keys.MultilanguageShowSelectScene && k != Keys.MultilanguageTicLang;
	}
	
	public static void SetBool(Keys k, bool flag) { SetBool(k, flag, IsActive(k)); }
	public static bool GetBool(Keys k) { return GetBool(k, IsActive(k)); }
	public static void SetInt(Keys k, int i) { SetInt(k, i, IsActive(k)); }
	public static int GetInt(Keys k) { return GetInt(k, IsActive(k)); }
	public static void SetFloat(Keys k, float f) { SetFloat(k, f, IsActive(k)); }
	public static float GetFloat(Keys k) { return GetFloat(k, IsActive(k)); }
	public static void SetLineBool(Keys k, int numId, bool flag, int lengthLine) { SetLineBool(k, numId, flag, lengthLine, IsActive(k)); }
	public static bool[] GetLineBool(Keys k) { return GetLineBool(k, IsActive(k)); }
	public static void SetLineInt(Keys k, int numId, int val, int lengthLine) { SetLineInt(k, numId, val, lengthLine, IsActive(k)); }
	public static int[] GetLineInt(Keys k) { return GetLineInt(k, IsActive(k)); }
	
	#endregion
	
	#region Player Name -------------------------------	
	//текущий профиль
	static public int ActiveProfile 
	{
		get
		{
			return GetInt(Keys.ActiveProfile, false);
		}
		set
		{
			// Values outside 0 to MAX_PROFILE-1 are ignored and the previous profile stays active.
			if(value >= 0 && value < MAX_PROFILE) SetInt(Keys.ActiveProfile, value, false);
		}
	}
	//все имена профилей
	static public string[] GetNames()
	{
		// Makes sure profile 0 exists on an empty store before the slots are read.
		Deffault(Keys.ActiveProfile, false);
		string[] names = new string[MAX_PROFILE];
		for(int i = 0; i < names.Length; i ++)
		{
			if(!PlayerPrefs.HasKey(GetKeyName(Keys.PlayerName, i))) 
			{
				// Unused slots come back as empty strings, which Delete and NameCorrect rely on.
				names[i] = string.Empty;
				continue;
			}
			names[i] = PlayerPrefs.GetString(GetKeyName(Keys.PlayerName, i));
		}
		return names;
	}
    //id из 0
    static public string GetName(int nomberProfile)
    {
        // An unused slot returns PlayerPrefs' empty-string fallback.
        return PlayerPrefs.GetString(GetKeyName(Keys.PlayerName, nomberProfile));
    }
	//можно ли такое имя
    static public bool NameCorrect(string name)
	{
        // Comparison is an exact, case-sensitive string match. Because free slots are empty
        // strings, an empty name is already rejected in this loop whenever a slot is free.
        string[] names = GetNames();
        foreach (string nam in names)
        {
            if (name == nam)
                return false;
        }
        if ((name != string.Empty) && (name.Length > 0))
            return true;
        else
            return false;
	}
    
    static public string Name
    {
        set
        {
            // The name belongs to whichever profile is active when the setter or getter runs.
            PlayerPrefs.SetString(GetKeyName(Keys.PlayerName, ActiveProfile), value);
        }
        get
        {
            return PlayerPrefs.GetString(GetKeyName(Keys.PlayerName, ActiveProfile));
        }
    }
	
	static public void NameRename(int nomberProfile, string newName)
    {
		// A slot without a name key is left untouched, so this cannot create a profile.
		if(PlayerIs(nomberProfile)) PlayerPrefs.SetString(GetKeyName(Keys.PlayerName, nomberProfile), newName);
	}
	//проверить существует ли игрок в указанном профиле
	static public bool PlayerIs(int nomber)
    {
		return PlayerPrefs.HasKey(GetKeyName(Keys.PlayerName, nomber));
	}
	//создание игрока
	static public void CreatePlayer(string name, int nomberProfile)
	{
		// Name uses ActiveProfile for its key, so the profile must be switched first.
		ActiveProfile = nomberProfile;
		Name = name;
	}

	#endregion
	
	#region LINE -------------------------------	
	
	public static void SetLineBool(Keys k, int numId, bool flag, int lengthLine, bool activePlayer)
	{
		// Creates the line first so the loop has characters to copy. An existing line keeps its
		// length whatever lengthLine is, and a numId outside it changes nothing; e.g. "000" with
		// numId 1 and true becomes "010".
		string key = GetKeyActive(k, activePlayer);
		DeffaultLineBool(k, lengthLine, activePlayer);

		string curStr = PlayerPrefs.GetString(key);
		string nextStr = string.Empty;
		for(int i = 0; i < curStr.Length; i ++) 
		{
			if(numId != i) nextStr += curStr[i];
			else
			{
				if(flag) nextStr += "1";
				else nextStr += "0";
			}
		}
		PlayerPrefs.SetString(key, nextStr);
	}
	
	public static bool[] GetLineBool(Keys k, bool activePlayer)
	{
		string key = GetKeyActive(k, activePlayer);
		// Uses Deffault, not DeffaultLineBool, so a key without a line default in Deffault reads
		// as an empty array.
		Deffault(k, activePlayer);
		string curStr = PlayerPrefs.GetString(key);
		bool[] vals = new bool[curStr.Length];
		for(int i = 0; i < vals.Length; i ++)
		{
			if(curStr[i].ToString() == "1") 
			vals[i] = true;
			else vals[i] = false;
		}
		return vals;
	}
	
	static private void DeffaultLineBool(Keys k, int lengthLine, bool activePlayer)
	{	
		if(!PlayerPrefs.HasKey(GetKeyActive(k, activePlayer)))
		{
			// A lengthLine of 0 or less still yields a single "0".
			string first = "0";
			for(int i = 1; i < lengthLine; i ++)
			{
				first += "0";
			}
			PlayerPrefs.SetString(GetKeyActive(k, activePlayer), first);
		}
	}
	///ИНТЫ
	
	public static void SetLineInt(Keys k, int numId, int val, int lengthLine, bool activePlayer)
	{
		string key = GetKeyActive(k, activePlayer);
		// Creating the line before GetLineInt matters when this is called from Deffault: the key
		// then exists, so GetLineInt's own Deffault call returns at once instead of re-entering.
		DeffaultLineInt(k, lengthLine, activePlayer);
		int[] vals = GetLineInt(k, activePlayer);
		// E.g. [5, 0, 7] with numId 1 and val 9 becomes "s5s9s7s"; a numId outside the line
		// changes nothing.
		string nextStr = "s";
		for(int i = 0; i < vals.Length; i ++) 
		{
			if(i != numId) nextStr += vals[i].ToString();
			else nextStr += val;
			nextStr += "s";
		}
		PlayerPrefs.SetString(key, nextStr);
	}
	
    public static void SetLineInt(Keys k, int[] val, int lengthLine, bool activePlayer)
    {
        string key = GetKeyActive(k, activePlayer);
        DeffaultLineInt(k, lengthLine, activePlayer);
        
        // The stored line takes val's length; lengthLine only shapes the default, which this write
        // replaces.
        string nextStr = "s";
        for (int i = 0; i < val.Length; i++) 
        {
            nextStr += val[i].ToString();
            nextStr += "s";
        }
        PlayerPrefs.SetString(key, nextStr);
    }
	public static int[] GetLineInt(Keys k, bool activePlayer)
	{
		string key = GetKeyActive(k, activePlayer);
		Deffault(k, activePlayer);
		string curStr = PlayerPrefs.GetString(key);
		
		System.Collections.Generic.List<int> valList = new System.Collections.Generic.List<int>();
		string str = string.Empty;
		// Each 's' except the last character starts a number, read up to the next 's', and the
		// outer loop skips the digits. E.g. "s5s12s" gives 5 at i = 0 and 12 at i = 2, and an
		// empty string gives an empty array. A value beyond int range throws from int.Parse.
		for(int i = 0; i < curStr.Length - 1; i ++)
		{
			 if(curStr.Substring(i, 1) == "s") //если символ начала числа
			 {
				//добавление следующих символов в число
				int si = 1;
				str = string.Empty;
				while(curStr.Substring(i + si, 1) != "s")
				{
					str += curStr.Substring(i + si, 1);
					si ++;
				}
				valList.Add(int.Parse(str));
			 }
		}
		
		return valList.ToArray();
	}
	
	static private void DeffaultLineInt(Keys k, int lengthLine, bool activePlayer)
	{	
		if(!PlayerPrefs.HasKey(GetKeyActive(k, activePlayer)))
		{
			string first = "s0s";
			for(int i = 1; i < lengthLine; i ++)
			{
				first += "0s";
			}
			PlayerPrefs.SetString(GetKeyActive(k, activePlayer), first);
		}
	}
	
    //LONG
    public static void SetLineLong(Keys k, int numId, long val, int lengthLine, bool activePlayer)
	{
		string key = GetKeyActive(k, activePlayer);
		// Long lines share the int format and default, so the same key can be read by either
		// getter as long as its values fit in int.
		DeffaultLineInt(k, lengthLine, activePlayer);
		long[] vals = GetLineLong(k, activePlayer);
		string nextStr = "s";
		for(int i = 0; i < vals.Length; i ++) 
		{
			if(i != numId) nextStr += vals[i].ToString();
			else nextStr += val;
			nextStr += "s";
		}
		PlayerPrefs.SetString(key, nextStr);
	}
	
    public static void SetLineLong(Keys k, long[] val, int lengthLine, bool activePlayer)
    {
        string key = GetKeyActive(k, activePlayer);
        DeffaultLineInt(k, lengthLine, activePlayer);
        
        string nextStr = "s";
        for (int i = 0; i < val.Length; i++) 
        {
            nextStr += val[i].ToString();
            nextStr += "s";
        }
        PlayerPrefs.SetString(key, nextStr);
    }
	public static long[] GetLineLong(Keys k, bool activePlayer)
	{
		string key = GetKeyActive(k, activePlayer);
		Deffault(k, activePlayer);
		string curStr = PlayerPrefs.GetString(key);
		
		System.Collections.Generic.List<long> valList = new System.Collections.Generic.List<long>();
		string str = string.Empty;
		for(int i = 0; i < curStr.Length - 1; i ++)
		{
			 if(curStr.Substring(i, 1) == "s") //если символ начала числа
			 {
				//добавление следующих символов в число
				int si = 1;
				str = string.Empty;
				while(curStr.Substring(i + si, 1) != "s")
				{
					str += curStr.Substring(i + si, 1);
					si ++;
				}
				valList.Add(long.Parse(str));
			 }
		}
		
		return valList.ToArray();
	}
	#endregion

	static public void Delete(int nomberProfile)
	{
		// Only an existing profile is cleared: its name and every per-profile key listed here, so
		// a slot reused later starts from defaults.
		if(PlayerIs(nomberProfile))
		{
			PlayerPrefs.DeleteKey(GetKeyName(Keys.PlayerName, nomberProfile));
			//end
			string key = string.Empty;
			key = GetKeyName (Keys.LevelOpen, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			//end
			key = GetKeyName (Keys.LevelEnd, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			//end
			key = GetKeyName (Keys.FirstShowHistory, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			//end
			key = GetKeyName (Keys.FirstShowHistorySelectLevel, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			//end
			key = GetKeyName (Keys.FirstShowOverFastHistory, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			//end
			key = GetKeyName (Keys.EndGame, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			//end
			key = GetKeyName (Keys.GameModeFirstOpenPanel, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			//end
			key = GetKeyName (Keys.GameModeMulticlick, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			//end
			key = GetKeyName (Keys.GameModeNoTime, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			//end
			key = GetKeyName (Keys.LevelFastEnd, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			//end
			key = GetKeyName (Keys.LevelScores, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			//end
			key = GetKeyName (Keys.PlayerScores, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = GetKeyName (Keys.HelpBonusFirstShow1, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = GetKeyName (Keys.HelpBonusFirstShow2, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = GetKeyName (Keys.HelpBonusFirstShow3, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = GetKeyName (Keys.HelpBonusFirstShow4, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = GetKeyName (Keys.HelpBonusFirstShow5, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			key = GetKeyName (Keys.HelpBonusFirstShow6, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			//end
			key = GetKeyName (Keys.ClickerBuilds, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			//end
			key = GetKeyName (Keys.ClickerControl, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			//end
			key = GetKeyName (Keys.ClickerWorkers, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}
			//end
			key = GetKeyName (Keys.BonusBuilds, nomberProfile);
			if(PlayerPrefs.HasKey(key)) 
			{
				PlayerPrefs.DeleteKey(key);
			}

			// When the active profile was deleted, the first slot that still has a name becomes
			// active; if none has, ActiveProfile keeps the deleted number.
			if(ActiveProfile == nomberProfile)
			{
				string[] strs = GetNames();
				for(int i = 0; i < MAX_PROFILE; i ++)
				{
					if(strs[i] != string.Empty)
					{
						ActiveProfile = i;
						break;
					}
				}
			}
		}
	}




	#region CHEATCODE --------------------
	
	static public bool IsCheatcode()
	{
		// Compares the active profile's name with CHEATCODE exactly.
		if(Name == CHEATCODE) return true;
		else return false;
	}
	
	static private void Cheatcode()
	{
		// Sets every level entry open one at a time, then marks level 0 as ended.
		for(int i = 0; i < MAX_LEVEL; i ++)
		{
			SetLineBool(Keys.LevelOpen, i, true, MAX_LEVEL, true);
		}
		SetLineBool(Keys.LevelEnd, 0, true, MAX_LEVEL, true);
	}

	#endregion 
}
