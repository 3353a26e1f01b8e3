/*
 * Exposes the in-game menu button through the static _this. A click disables the button and loads
 * the Menu panel, whose Continue and Escape paths enable the button again.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonsInGame : MonoBehaviour
{
    public static UIButtonsInGame _this;
    public Button butMenu;

    void Awake()
    {
        _this = this;
    }

    void Start()
    {
        butMenu.GetComponentInChildren<Text>().text = Localization.GetText("MENU");
    }

    void OnDestroy()
    {
        _this = null;
    }

    public void ClickOnMenu(Button b)
    {
        butMenu.interactable = false;
        UIPanelLoader.LoadPanel(UIPanels.Menu);
    }
}
