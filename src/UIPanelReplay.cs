/*
 * Asks whether to restart the level. Yes stops the level timer and music and reloads the active
 * scene through ScreenFade, while No or Escape closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelReplay : UIPanel
{
    public Text[] texts;

    protected override void Start()
    {
        base.Start();
        texts[0].text = Localization.GetText("I-RESTART-LEVEL?");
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
        // The restart reloads whichever scene is active, looked up by its name.
        ScreenFade.SwitchScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, true);
        // The panel is switched off directly, so Hide is not called on this path.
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
