/*
 * A screen‑space label for one bonus building. It is placed from two world anchors and shows the
 * localized title with the building's stage as "current/total".
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusInfoPanel : MonoBehaviour
{
    public BonusBuild build;
    public Button button;
    public Transform pointPosPanel;
    public Transform pointPosBut;
    public Text txtTitle;
    public string titleLocTag;
    private string txt;

    // Use this for initialization
    void Start ()
    {
        txt = Localization.GetText(titleLocTag);
        // The positions are worked out once from the main camera, so the label does not follow any
        // later camera movement.
        SetPosition();
        Show(false);
    }
    public void PointON()
    {
        Show(true);
    }
    public void PointOFF()
    {
        Show(false);
    }
    public void Show(bool flag)
    {
        gameObject.SetActive(flag);
        // The title is refreshed only when the label is shown, for example "Name (2/4)" for stage
        // 2 of 4.
        if (flag) UpdateTitle();
    }
    private void UpdateTitle()
    {
        txtTitle.text = txt + " (" + build.GetStadia + "/" + build.CountStadias + ")";
    }
    private void SetPosition()
    {
        transform.position = Camera.main.WorldToScreenPoint(pointPosPanel.position);
        button.transform.position = Camera.main.WorldToScreenPoint(pointPosBut.position);
    }
}
