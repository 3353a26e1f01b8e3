/*
 * Language picker. Start marks the current language, and each click moves the mark and remembers
 * the choice. Yes saves a changed choice to Profile and reloads the menu scene; No or Escape
 * closes without saving.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelSelectLanguage : UIPanel
{
    public Text[] texts;
    /// <summary>
    /// Marker objects indexed by language id; only one of them is active at a time.
    /// </summary>
    public GameObject[] metki;

    private SystemLanguage selLang;
    private SystemLanguage startLang;

    protected override void Start()
    {
        base.Start();
        texts[0].text = Localization.GetText("SEL-LANG");
        texts[1].text = Localization.GetText("YES");
        texts[2].text = Localization.GetText("NO");

        SetMetka(Localization.GetSelectLocalization);
        selLang = startLang = Localization.GetSelectLocalization;
    }

    protected override void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            ClickOnNo();
        }
    }

    public void ClickOnYes()
    {
        // Nothing is saved and no reload happens when the chosen language equals the one that was
        // active at Start.
        if (startLang != selLang)
        {
            Profile.SetInt(Profile.Keys.MultilanguageTicLang, Localization.GetLngID(selLang), false);
            ScreenFade.SwitchScene(Scenes.NameMenu, true);
        }
        Hide();
    }
    public void ClickOnNo()
    {
        Hide();
    }

    public void ClickSelectLanguage(int id)
    {
        SystemLanguage sl = Localization.GetLngFromID(id);
        SetMetka(sl);
        selLang = sl;
    }

    private void SetMetka(SystemLanguage lng)
    {
        int id = Localization.GetLngID(lng);

        for (int i = 0; i < metki.Length; i++)
        {
            // Only the marker whose index equals the language id is active, so an id past the end
            // of the array leaves every marker off.
            metki[i].SetActive(i == id);
        }
    }
    
    public override void Show()
    {
        base.Show();
    }

    protected override void Hide()
    {
        base.Hide();
    }
}
