/*
 * A single tooltip panel, shown for a hovered or updated building or worker button. Show and
 * HideAll reach the scene instance through the static _this set in Awake. Activate picks the
 * layout from which component the CInfoElement found. Each layout first hides every text and icon,
 * then enables only the slots it fills, using the index scheme in the class comment.
 */
using UnityEngine;
using UnityEngine.UI;

public class CInfoPanel : MonoBehaviour
{
    // Нумерация обекта: 0 - заголовок, 1 - информация, 2 - числовая информация
    // 3 - информация потребления, 4 - числовая информация потребления
    public Text[] text; // текстовые поля панели
    // если в одном из Text пусто, то задейктивировать так же и соответствующую иконку!!!
    public Image[] ico;  // иконки
    public Sprite icoGoods; // иконка товаров
    public Sprite icoMoney; // иконка денег

    static CInfoPanel _this;

	void Awake ()
    {
        _this = this;
    }

    void OnDestroy()
    {
        _this = null;
    }

    void Start ()
    {
        Hide();
	}

    void Activate(CInfoElement el)
    {
        // If an element carried both components, the worker layout would run second and replace
        // the building layout, since each layout starts with Hide.
        if (el.ButBuild != null)
        {
            ActivateBuildInfo(el);
        }

        if (el.ButWorker != null)
        {
            ActivateWorkerInfo(el);
        }
    }

    void ActivateBuildInfo(CInfoElement el)
    {
        Hide();

        // The building layout uses text slots 0 to 4 and icons 1 and 3, so the text array needs at
        // least five entries and the ico array at least four.
        for (int i = 0; i <= 4; i++)
        {
            text[i].enabled = true;
        }

        ico[1].enabled = true;
        ico[3].enabled = true;

        text[0].text = Localization.GetText(el.tagName) + " (" + Localization.GetText("LEVEL") + " " +el.ButBuild.build.Level + ")";
        text[1].text = Localization.GetText("EARN");
        ico[1].sprite = icoGoods;
        text[2].text = string.Empty + ClickerController.GetStringNum(el.ButBuild.build.Goods);

        // The upgrade line previews the doubled output.
        if (el.ButBuild.build.Level < CButton.MAX_LEVEL)
        {
            text[3].text = Localization.GetText("UPGRADE-FACTORY");
            ico[3].sprite = icoGoods;
            // The preview doubles Goods the same way CButton.UpdateBalance does, e.g. 50 shows
            // 100.
            text[4].text = string.Empty + ClickerController.GetStringNum(el.ButBuild.build.Goods*2);
        }
        else
        {
            // At max level the upgrade slots are blanked and icon 3 is disabled, in line with the
            // rule that an empty text hides its icon.
            text[3].text = string.Empty;
            ico[3].enabled = false;
            text[4].text = string.Empty;
        }
    }

    void ActivateWorkerInfo(CInfoElement el)
    {
        Hide();

        for (int i = 0; i <= 3; i++)
        {
            text[i].enabled = true;
        }

        ico[1].enabled = true;

        text[0].text = Localization.GetText(el.tagName) + " (" + el.ButWorker.GetCountWorker + ")";
        text[1].text = Localization.GetText("EARN");
        ico[1].sprite = icoMoney;
        if (el.ButWorker.GetCountWorker != 0)
        {
            // With workers hired, the earnings show the total per payout, e.g. goodsAdd 2 × 3
            // workers = 6. With none, it shows one worker's amount.
            text[2].text = string.Empty + ClickerController.GetStringNum(el.ButWorker.goodsAdd * el.ButWorker.GetCountWorker);
        }
        else
        {
            text[2].text = string.Empty + ClickerController.GetStringNum(el.ButWorker.goodsAdd);
        }
        string tWork = string.Empty;
        // Only these five exact durations have a localized label. Any other timeWork leaves the
        // line as the TIME word followed by a space.
        if (el.ButWorker.timeWork == 30) { tWork = Localization.GetText("CI_TIM1"); }
        if (el.ButWorker.timeWork == 60) { tWork = Localization.GetText("CI_TIM2"); }
        if (el.ButWorker.timeWork == 90) { tWork = Localization.GetText("CI_TIM3"); }
        if (el.ButWorker.timeWork == 120) { tWork = Localization.GetText("CI_TIM4"); }
        if (el.ButWorker.timeWork == 150) { tWork = Localization.GetText("CI_TIM5"); }
        text[3].text = Localization.GetText("TIME") + " " + tWork;
    }

    void Hide()
    {
        foreach (Text t in text)
        {
            t.enabled = false;
        }

        foreach (Image img in ico)
        {
            img.enabled = false;
        }
    }

    public static void Show(CInfoElement el)
    {
        _this.Activate(el);
    }

    public static void HideAll()
    {
        _this.Hide();
    }
}
