/*
 * Switches between the buildings and workers panels by moving the shown panel to its local origin
 * and the other one 500 units down. The button for the visible panel is disabled, so only the
 * other tab can be pressed. Start sets both tab captions from localization.
 */
using UnityEngine;
using UnityEngine.UI;

public class CPanelController : MonoBehaviour
{
    public GameObject panelBuilds;
    public GameObject panelWorker;

    public Button buttonBuild;
    public Button buttonWorker;

    public Text txtBuild;
    public Text txtWorker;

    void Start()
    {
        // можно установить здесь, можно напрямую
        txtBuild.text = Localization.GetText("CC_BUTFAB");
        txtWorker.text = Localization.GetText("CC_BUTWORK");
    }

    void Update()
    {

    }

    public void ShowPanelBuild()
    {
        buttonBuild.interactable = false;
        buttonWorker.interactable = true;
        panelBuilds.transform.localPosition = new Vector3(0, 0, 0);
        panelWorker.transform.localPosition = new Vector3(0, -500, 0);
    }

    public void ShowPanelWorker()
    {
        buttonBuild.interactable = true;
        buttonWorker.interactable = false;
        panelBuilds.transform.localPosition = new Vector3(0, -500, 0);
        panelWorker.transform.localPosition = new Vector3(0, 0, 0);
    }

    public void ShowPanelMissons()
    {

    }
}
