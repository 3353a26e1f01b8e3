/*
 * Shows a congratulations panel. It fills its four labels, shows itself on Start and spawns a
 * fireworks effect. A click hides the panel, destroys the fireworks and fades to the final clicker
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIPanelCongratulationsClicker : UIPanel
{
    public GameObject prefFxFireworksOnScreen;
    public Text[] texts;

    private GameObject fireworks;

    protected override void Start()
    {
        base.Start();
        texts[0].text = Localization.GetText("EXCELLENT-JOB");
        texts[1].text = Localization.GetText("CONGRATULATIONS");
        texts[2].text = Localization.GetText("CC_PAYED");
        texts[3].text = Localization.GetText("CONTINUE");
        Show();
    }

    public void Click()
    {
        Hide();
        ScreenFade.SwitchScene(Scenes.NameClickerFinal, false);
    }

    /// <summary>
    /// The assigned value is never read: any assignment spawns the fireworks prefab, and the null
    /// check stops a repeated Show from creating a second copy.
    /// </summary>
    private bool ShowPan
    {
        set
        {
            if (fireworks == null)
                fireworks = Instantiate(prefFxFireworksOnScreen);
        }
    }

    public override void Show()
    {
        ShowPan = true;
        base.Show();
    }

    protected override void Hide()
    {
        if (fireworks != null)
            Destroy(fireworks);
        base.Hide();
    }
}
