/*
 * Restart confirmation like UIPanelReplay, except that Yes leaves the level timer alone and calls
 * CControllerSave.Reset before reloading the active scene. No or Escape only closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelReplayClicker : UIPanel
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
        ControllerMusic.StopSmooth();
        CControllerSave.Reset();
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
