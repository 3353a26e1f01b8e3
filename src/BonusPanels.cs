/*
 * The bonus screen's counters, reached through the static _this set in Awake. Start works out the
 * upgrades available: points earned from the profile's finished and fast‑finished level flags,
 * capped at COUNT_UP, minus the stages already bought. BonusBuildBuy reads GetCoutUp and calls
 * DecCoutUp after each purchase. DecCoutUp counts the stages again and refreshes the "/ n" text,
 * the progress bar and the panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusPanels : MonoBehaviour
{
    /// <summary>
    /// This is both the cap on points earned and the total that fills the progress bar.
    /// </summary>
    private const int COUNT_UP = 99;
    private static BonusPanels _this;

    private int countComplitet;
    public Text txtUp;
    public Text txtDown;
    public Text num;
    public Text butToMenu;
    public Text butPlay;
    public BonusBuild[] listBuilds;
    public Image imgLine;
    public GameObject panUp;
    public GameObject panDown;

    private int countUpdates;
    private int countUp;
    private bool firstCalc;

    private void Awake()
    {
        _this = this;
    }
    void Start()
    {
        bool [] lev = Profile.GetLineBool(Profile.Keys.LevelEnd, true);
        bool [] levFast = Profile.GetLineBool(Profile.Keys.LevelFastEnd, true);

        // Each fast finish earns one point, and each normal finish earns one except at the last
        // index. For example, lev {T,T,F} and levFast {T,F,F} give 1 + 2 = 3. The loop length
        // comes from levFast, so lev must be at least as long.
        for (int i = 0; i < levFast.Length; i++)
        {
            if (levFast[i]) countUp++;
            if (lev[i])
                if (i < levFast.Length - 1) countUp++;
        }
        if (countUp > COUNT_UP) countUp = COUNT_UP;

        int[] bonusBuilds = Profile.GetLineInt(Profile.Keys.BonusBuilds, true);
        for (int i = 0; i < bonusBuilds.Length; i++)
        {
            countComplitet += bonusBuilds[i];
        }

        // For example, 12 points earned and 5 stages bought leave 7 upgrades.
        countUpdates = countUp - countComplitet;

        UpdateNum();
        // The upper panel is hidden when the bar is full or when no upgrades are left.
        if (GetCoutComplitet() == COUNT_UP || countUpdates <= 0)
        {
            panUp.SetActive(false);
        }

        UpdateLine();

        txtUp.text = Localization.GetText("AVAILABLE");
        txtDown.text = Localization.GetText("COMPLETENESS");
        butToMenu.text = Localization.GetText("MENU");
        butPlay.text = Localization.GetText("PLAY");
    }
    void Update()
    {
        if (!firstCalc)
        {
            firstCalc = true;
        }
    }
    public void ClickExit()
    {
        if (!HelpController.IsBlockClickOnJob())
        {
            ScreenFade.SwitchScene(Scenes.NameMenu, false);
            Scenes.bonusNextLevel = 0;
        }
    }
    public void ClickPlay()
    {
        if (!HelpController.IsBlockClickOnJob())
        {
            // A nonzero bonusNextLevel loads the scene "Level" + that number with the music faded
            // out. Otherwise the level select screen is loaded.
            if (Scenes.bonusNextLevel != 0)
            {
                ControllerMusic.StopSmooth();
                ScreenFade.SwitchScene("Level" + Scenes.bonusNextLevel, true);
                Scenes.bonusNextLevel = 0;
            }
            else
            {
                ScreenFade.SwitchScene(Scenes.NameSelectLevel, false);
            }
        }
    }
    private void UpdateNum()
    {
        num.text = "/ " + countUpdates;

    }
    private void UpdateCountStadia()
    {
        // The total is summed from the live buildings rather than the profile, so it includes the
        // stage just bought.
        countComplitet = 0;
        foreach (var item in listBuilds)
        {
            countComplitet += item.GetStadia;
        }
        UpdateLine();
    }
    private void UpdateLine()
    {
        // The fill is the share of COUNT_UP. For example, 33 / 99 gives about 0.33. The lower
        // panel hides when the share reaches exactly full.
        imgLine.fillAmount = (float)countComplitet / COUNT_UP;
        if (countComplitet == COUNT_UP) panDown.SetActive(false);
    }
    public static int GetCoutUp()
    {
        // The static accessors go through _this, so they need a BonusPanels in the scene that has
        // run Awake.
        return _this.countUpdates;
    }
    public static int GetCoutComplitet()
    {
        return _this.countComplitet;
    }
    public static void DecCoutUp()
    {
        _this.UpdateCountStadia();
        _this.countUpdates--;
        if (_this.countUpdates <= 0) _this.panUp.SetActive(false);
        _this.UpdateNum();
    }
}
