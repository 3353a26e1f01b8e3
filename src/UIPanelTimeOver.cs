/*
 * Time-up panel. Start pauses time and fills the labels. Replay stops the music and reloads the
 * active scene, while Exit to Menu also stops the level timer and fades to the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelTimeOver : UIPanel
{
    public Text[] texts;

    protected override void Start()
    {
        base.Start();
        TimePause.Pause = true;
        texts[0].text = Localization.GetText("TIME-IS-UP!");
        texts[1].text = Localization.GetText("REPLAY-LEVEL");
        texts[2].text = Localization.GetText("EXIT-TO-MENU");
    }

    public void ClickOnReplay()
    {
        ControllerMusic.StopSmooth();
        ScreenFade.SwitchScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, true);
        // The panel is switched off directly, so Hide is not called on the replay path.
        gameObject.SetActive(false);
    }

    public void ClickOnExitToMenu()
    {
        GUILevelTimer.StopTimer();
        ControllerMusic.StopSmooth();
        ScreenFade.SwitchScene(Scenes.NameMenu, false);
        Hide();
    }
}
