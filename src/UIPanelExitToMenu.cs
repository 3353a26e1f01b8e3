/*
 * Asks whether to leave for the main menu. Yes stops the level timer and music, fades to the menu
 * scene and switches the panel off, while No or Escape just closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelExitToMenu : UIPanel
{
    public Text[] texts;

    protected override void Start()
    {
        base.Start();
        texts[0].text = Localization.GetText("EXIT-TO-MENU?");
        // The second line reuses the follow-up text of the restart prompt.
        texts[1].text = Localization.GetText("I-RESTART-LEVEL?2");
        texts[2].text = Localization.GetText("YES");
        texts[3].text = Localization.GetText("NO");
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
        GUILevelTimer.StopTimer();
        ControllerMusic.StopSmooth();
        ScreenFade.SwitchScene(Scenes.NameMenu, false);
        // The panel is switched off directly, so Hide is never called on this path.
        gameObject.SetActive(false);
    }

    public void ClickOnNo()
    {
        Hide();
    }

    protected override void Hide()
    {
        base.Hide();
    }
}
