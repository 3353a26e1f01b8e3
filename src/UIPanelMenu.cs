/*
 * Pause menu shown during a level: Show pauses time, and Continue or Escape unpauses it and makes
 * the in-game menu button clickable again. The other buttons load the restart, options,
 * exit-to-menu or quit panel with openOldPanel set and then close this one. Every close clears
 * ControllerInput.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelMenu : UIPanel
{
    public Text[] texts;

    protected override void Start()
    {
        base.Start();
        texts[0].text = Localization.GetText("MENU");
        texts[1].text = Localization.GetText("CONTINUE");
        texts[2].text = Localization.GetText("REPLAY-LEVEL");
        texts[3].text = Localization.GetText("OPTIONS");
        texts[4].text = Localization.GetText("EXIT-TO-MENU");
        texts[5].text = Localization.GetText("EXIT-GAME");
    }

    protected override void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            TimePause.Pause = false;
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
        // The next panel is loaded before this one hides. TimePause is not cleared here, so time
        // stays paused while the next panel is open.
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
        UIPanelLoader.LoadPanel(UIPanels.ExitToMenu, true);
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
