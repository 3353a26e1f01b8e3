/*
 * Asks whether to quit. Yes stops the level timer and the music and starts quitting through
 * ScreenFade; No or Escape closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelExitGame : UIPanel
{
    public Text[] texts;

    protected override void Start()
    {
        base.Start();
        texts[0].text = Localization.GetText("EXIT-GAME?");
        texts[1].text = Localization.GetText("YES");
        texts[2].text = Localization.GetText("NO");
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
        ScreenFade.QuitGame();
        // The panel is switched off directly rather than through Hide, so Hide's steps do not run
        // on this path.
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
