/*
 * Labels four navigation buttons through Localization and hides all of them unless entry 1 of the
 * saved LevelEnd flags is true. Each click handler does nothing while HelpController blocks job
 * clicks. Otherwise the menu button opens the Menu panel, and the other buttons switch to the
 * scenes named by Scenes.NameSelectLevel, NameBonus or NameClicker and call
 * ControllerMusic.StopSmooth.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonBlockUp : MonoBehaviour 
{
    public Button[] buts;

    public static ButtonBlockUp _this;

    void Awake()
    {
        _this = this;
    }

	void Start ()
    {
        // buts needs at least four entries, each with a Text child; index 0 gets the MENU label.
        buts[0].GetComponentInChildren<Text>().text = Localization.GetText("MENU");
        buts[1].GetComponentInChildren<Text>().text = Localization.GetText("BBU1");
        buts[2].GetComponentInChildren<Text>().text = Localization.GetText("BBU2");
        buts[3].GetComponentInChildren<Text>().text = Localization.GetText("BBU3");

        bool[] levels = Profile.GetLineBool(Profile.Keys.LevelEnd, true);

        if (!levels[1])
        {
            foreach (Button but in buts) 
            {
                but.gameObject.SetActive(false);
            }
        }
    }

    void OnDestroy()
    {
        _this = null;
    }

    public void ClickOnMenu(Button b)
    {
        if (!HelpController.IsBlockClickOnJob())
        {
            UIPanelLoader.LoadPanel(UIPanels.Menu);
        }
    }

    public void ClickOnMap(Button b)
    {
        if (!HelpController.IsBlockClickOnJob())
        {
            ScreenFade.SwitchScene(Scenes.NameSelectLevel, false);
            ControllerMusic.StopSmooth();
        }
    }

    public void ClickOnCity(Button b)
    {
        if (!HelpController.IsBlockClickOnJob())
        {
            ScreenFade.SwitchScene(Scenes.NameBonus, false);
            ControllerMusic.StopSmooth();
        }
    }

    public void ClickOnClicker(Button b)
    {
        if (!HelpController.IsBlockClickOnJob())
        {
            ScreenFade.SwitchScene(Scenes.NameClicker, false);
            ControllerMusic.StopSmooth();
        }
    }

    void BlockButs()
    {
        foreach (Button but in buts)
        {
            but.interactable = false;
        }
    }
}
