/*
 * Pause menu variant that pauses and resumes like UIPanelMenu. Its third button is labelled with
 * CC_BUTMENU but still loads the restart panel. Exit to Menu stops the music and fades straight to
 * the menu scene, with no confirmation panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelMenuInClicker : UIPanel
{
    public Text[] texts;

    protected override void Start()
    {
        base.Start();
        texts[0].text = Localization.GetText("MENU");
        texts[1].text = Localization.GetText("CONTINUE");
        texts[2].text = Localization.GetText("CC_BUTMENU");
        texts[3].text = Localization.GetText("OPTIONS");
        texts[4].text = Localization.GetText("EXIT-TO-MENU");
        texts[5].text = Localization.GetText("EXIT-GAME");
    }

    protected override void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            TimePause.Pause = false;
            // Closing undoes what Show and the menu button's click did: time runs again and the
            // button is clickable.
            UIButtonsInGame._this.butMenu.interactable = true;
            Hide();
        }
    }

    public void ClickOnCONTINUE()
    {
        TimePause.Pause = false;
        UIButtonsInGame._this.butMenu.interactable = true;
        Hide();
    }

    public void ClickOnREPLAY()
    {
        UIPanelLoader.LoadPanel(UIPanels.RestartLevel, true);
        Hide();
    }

    public void ClickOnOPTIONS()
    {
        UIPanelLoader.LoadPanel(UIPanels.Options, true);
        Hide();
    }

    public void ClickOnEXITMENU()
    {
        // The menu scene loads right away, and TimePause still holds the pause set in Show.
        ControllerMusic.StopSmooth();
        ScreenFade.SwitchScene(Scenes.NameMenu, false);
        Hide();
    }

    public void ClickOnEXITGAME()
    {
        UIPanelLoader.LoadPanel(UIPanels.QuestionExit, true);
        Hide();
    }

    protected override void Hide()
    {
        ControllerInput.Clear();
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
        TimePause.Pause = true;
    }
}
