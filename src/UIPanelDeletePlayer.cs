/*
 * Confirms deletion of the profile whose slot arrives in paramID. Yes deletes that profile and
 * closes the panel, and No or Escape only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelDeletePlayer : UIPanel
{
    public Text[] texts;

    protected override void Start()
    {
        base.Start();
        texts[0].text = Localization.GetText("DELETE-PLAYER-PROFILE?");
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
        Profile.Delete(paramID);
        Hide();
    }

    public void ClickOnNo()
    {
        Hide();
    }

    public override void Show()
    {
        // UIPanelLoader sets paramID before calling Show, so texts[1], the one label Start leaves
        // alone, gets the name stored at that slot.
        texts[1].text = Profile.GetNames()[paramID];
        base.Show();
    }

    protected override void Hide()
    {
        base.Hide();
    }
}
