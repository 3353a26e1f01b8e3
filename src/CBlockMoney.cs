/*
 * The pay panel for a credit. Each frame it makes the Pay button usable once
 * ClickerController.Money reaches creditCount and unusable when it drops below. collectMoney
 * records which state is shown, so the UI only changes on a crossing. ClickPay takes the money,
 * sets payedCredit, hides the panel, saves and opens the Congratulations panel. The static _this
 * is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class CBlockMoney : MonoBehaviour
{
    public int creditCount;
    public Button butPay;
    public Text text;
    public Text textNoMoney;
    public Text money;
    public GameObject panCredit;
    private bool hidePanCredit;
    private bool collectMoney;
    public static CBlockMoney _this;

    void Awake()
    {
        _this = this;
    }
    void OnDestroy()
    {
        _this = null;
    }
    void Start ()
    {
        text.text = Localization.GetText("CC_PAY");
        // Both texts use the same tag, and only which one is active tells the two states apart.
        textNoMoney.text = Localization.GetText("CC_PAY");

        money.text = ClickerController.GetStringNum(creditCount);
        butPay.interactable = false;
        textNoMoney.gameObject.SetActive(true);
        text.gameObject.SetActive(false);
    }

	void Update ()
    {
        // Once the panel is hidden, the money check stops.
        if(!hidePanCredit)
        {
            if (ClickerController.Money >= creditCount && !collectMoney)
            {
                collectMoney = true;
                textNoMoney.gameObject.SetActive(false);
                text.gameObject.SetActive(true);
                butPay.interactable = true;
            }
            if (ClickerController.Money < creditCount && collectMoney)
            {
                collectMoney = false;
                textNoMoney.gameObject.SetActive(true);
                text.gameObject.SetActive(false);
                butPay.interactable = false;
            }
        }
    }
    public void ClickPay()
    {
        // Money is checked again here rather than relying on the button being usable.
        if(ClickerController.Money >= creditCount)
        {
            ClickerController.Money -= creditCount;
            ClickerController._this.payedCredit = 1;
            HidePayPanel();
            CControllerSave.Save();
            UIPanelLoader.LoadPanel(UIPanels.Congratulations);
        }
    }
    public void HidePayPanel()
    {
        hidePanCredit = true;
        panCredit.SetActive(false);
    }
}
