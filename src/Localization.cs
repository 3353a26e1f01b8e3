/*
 * Loads one language's strings from a single text asset into a static dictionary that GetText
 * reads. Awake picks the language: a saved ID in multilanguage builds, the inspector value
 * otherwise, or the system language when sceneSelectLanguage is set, with English for unsupported
 * ones. Parsing goes line by line: a line starting with '[' sets the current key, and later lines
 * whose characters 1 and 2 match the language tag add that key's text, until a -END- line.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class Localization : MonoBehaviour {
    static Localization _this;
    public TextAsset langFiles;
    public bool multilangBuild;
    public SystemLanguage loadLang = SystemLanguage.English;

    public bool sceneSelectLanguage;

    /// <summary>
    /// System languages accepted in Awake; any other falls back to English.
    /// </summary>
    SystemLanguage[] addedLocalizations =
    { SystemLanguage.English, SystemLanguage.Russian, SystemLanguage.German, SystemLanguage.French, SystemLanguage.Japanese, SystemLanguage.Polish, SystemLanguage.Dutch, SystemLanguage.Italian, SystemLanguage.Spanish, SystemLanguage.Portuguese };

    void Awake()
    {
        _this = this;
        if (!sceneSelectLanguage)
        {
            if (multilangBuild)
            {
                // The saved value is a GetLngID number; an unknown ID loads English.
                SystemLanguage lng = GetLngFromID(Profile.GetInt(Profile.Keys.MultilanguageTicLang));
                LoadLanguage(lng);
                loadLang = lng;
            }
            else
                LoadLanguage(loadLang);
        }
        else
        {
            SystemLanguage lng = Application.systemLanguage;
            if (!IsLocalization(lng)) lng = SystemLanguage.English;
            LoadLanguage(lng);
            loadLang = lng;
        }
    }

    /// <summary>
    /// Static, so entries outlive the component; LoadLanguage clears it before each load.
    /// </summary>
    static Dictionary<string, string> localizationBase = new Dictionary<string, string>();

    public static string GetText(string tag)
    {
        // A missing key gives a visible placeholder instead of throwing.
        if (localizationBase.ContainsKey(tag))
            return localizationBase[tag];
        else
            return "****";
    }

    public static void LoadLanguage(SystemLanguage l)
    {
        localizationBase.Clear();

        // Reads the asset of the instance set in Awake, so it only works after Awake has run.
        StreamReader re = new StreamReader(new MemoryStream(_this.langFiles.bytes));
        string lngTag = GetLngTag(l);
        bool run = true;
        string key = string.Empty;
        string line = string.Empty;

        do
        {
            line = re.ReadLine();
            // The loop only ends normally on a -END- line, so the asset needs one.
            if (line != "-END-")
            {
                // IsKey reads the first character, so no line before -END- may be empty.
                if (IsKey(line))
                    key = GetKey(line);
                else
                {
                    if (GetLang(line) == lngTag)
                        localizationBase.Add(key, GetTextInLine(line));
                }
            }
            else
                run = false;
        }
        while (run);
    }

    /// <summary>
    /// Two-letter tags matched against characters 1 and 2 of text lines; unlisted languages map to
    /// en.
    /// </summary>
    static string GetLngTag(SystemLanguage l)
    {
        if (l == SystemLanguage.English)
            return "en";
        if (l == SystemLanguage.Russian)
            return "ru";
        if (l == SystemLanguage.German)
            return "de";
        if (l == SystemLanguage.French)
            return "fr";
        if (l == SystemLanguage.Japanese)
            return "jp";
        if (l == SystemLanguage.Polish)
            return "pl";
        if (l == SystemLanguage.Dutch)
            return "nl";
        if (l == SystemLanguage.Italian)
            return "it";
        if (l == SystemLanguage.Spanish)
            return "es";
        if (l == SystemLanguage.Portuguese)
            return "pt";
        return "en";
    }

    static bool IsLocalization(SystemLanguage l)
    {
        foreach (SystemLanguage lng in _this.addedLocalizations)
        {
            if (lng == l) return true;
        }
        return false;
    }

    /// <summary>
    /// IDs stored in the profile for multilanguage builds, reversed by GetLngFromID. Polish has no
    /// ID and maps to 0, so it comes back as English.
    /// </summary>
    public static int GetLngID(SystemLanguage l)
    {
        if (l == SystemLanguage.English)
            return 0;
        if (l == SystemLanguage.French)
            return 1;
        if (l == SystemLanguage.German)
            return 2;
        if (l == SystemLanguage.Japanese)
            return 3;
        if (l == SystemLanguage.Russian)
            return 4;
        if (l == SystemLanguage.Dutch)
            return 5;
        if (l == SystemLanguage.Italian)
            return 6;
        if (l == SystemLanguage.Spanish)
            return 7;
        if (l == SystemLanguage.Portuguese)
            return 8;
        return 0;
    }

    public static SystemLanguage GetLngFromID(int id)
    {
        if (id == 0)
            return SystemLanguage.English;
        if (id == 1)
            return SystemLanguage.French;
        if (id == 2)
            return SystemLanguage.German;
        if (id == 3)
            return SystemLanguage.Japanese;
        if (id == 4)
            return SystemLanguage.Russian;
        if (id == 5)
            return SystemLanguage.Dutch;
        if (id == 6)
            return SystemLanguage.Italian;
        if (id == 7)
            return SystemLanguage.Spanish;
        if (id == 8)
            return SystemLanguage.Portuguese;
        return SystemLanguage.English;
    }

    static bool IsKey(string line)
    {
        if (line[0].ToString() == "[")
            return true;
        return false;
    }

    public static SystemLanguage GetSelectLocalization { get { return _this.loadLang; } }
    public static bool IsMultiLangBuild() { return _this.multilangBuild; }

    static string GetKey(string line)
    {
        string k = string.Empty;
        // Drops every bracket anywhere in the line, so [abc] gives the key abc.
        foreach (char c in line)
        {
            if (c.ToString() != "[" && c.ToString() != "]")
                k += c.ToString();
        }
        return k;
    }

    static string GetLang(string line)
    {
        // Characters 1 and 2 are the tag, so a line must have at least three characters.
        return string.Empty + line[1].ToString() + line[2].ToString();
    }

    static string GetTextInLine(string line)
    {
        // 6 - 2 is index 4, so the text is whatever follows a four-character prefix; e.g. a line
        // _en_Hello gives tag en and text Hello.
        return line.Substring(6 - 2);
    }
}
