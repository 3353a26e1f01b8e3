/*
 * Game-mode panel with multi-click and relaxed-mode toggles. Show copies the saved flags into the
 * toggles, the toggle callbacks copy them back into local fields, and Apply saves both flags. When
 * the first-open flag is still false and the panel was opened with paramID 1, Apply also starts
 * play through the menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelSelectMode : UIPanel
{
    public Text[] texts;

    private bool multiclick;
    private bool noTime;
    public Toggle toggleMulticlick;
    public Toggle toggleNoTime;

    /// <summary>
    /// True when the panel was opened with paramID 1; this lets Apply go on into play.
    /// </summary>
    private bool openOnPlay;

    protected override void Start()
    {
        base.Start();
        texts[0].text = Localization.GetText("SELECT-MODE");
        texts[1].text = Localization.GetText("MULTI-CLICK");
        texts[2].text = Localization.GetText("I-MULTI-CLICK");
        texts[3].text = Localization.GetText("RELAXED-MODE");
        texts[4].text = Localization.GetText("I-RELAXED-MODE");
        texts[5].text = Localization.GetText("APPLY");
        texts[6].text = Localization.GetText("CANCEL");
        Show();
    }

    protected override void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) == true)
        {
            Hide();
        }
    }

    public void ClickOnAPPLY()
    {
        Profile.SetBool(Profile.Keys.GameModeMulticlick, multiclick, true);
        Profile.SetBool(Profile.Keys.GameModeNoTime, noTime, true);

        // Once this flag reads false, it is set to true before the play call, so later Applies
        // skip this block.
        if (Profile.GetBool(Profile.Keys.GameModeFirstOpenPanel, true) == false)
        {
            Profile.SetBool(Profile.Keys.GameModeFirstOpenPanel, true, true);

            if (openOnPlay == true)
            {
                SceneMenuUI._this.ClickPlay();
            }
        }

        Hide();
    }

    public void ClickOnCANSEL()
    {
        Hide();
    }

    public void ChickPointMulticlick()
    {
        multiclick = toggleMulticlick.isOn;
    }

    public void ChickPointNoTime()
    {
        noTime = toggleNoTime.isOn;
    }

    protected override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
        openOnPlay = false;

        // UIPanelLoader sets paramID before calling Show, and any value other than 1 opens the
        // panel for settings only.
        if (paramID == 1)
        {
            openOnPlay = true;
        }

        // The toggles are set from the saved flags; if their change callbacks fire, they copy the
        // same values back.
        multiclick = Profile.GetBool(Profile.Keys.GameModeMulticlick, true);
        noTime = Profile.GetBool(Profile.Keys.GameModeNoTime, true);
        toggleMulticlick.isOn = multiclick;
        toggleNoTime.isOn = noTime;
    }
}
