/*
 * Drives one purchasable building button. Each frame it fades the building image toward black or
 * white and enables or disables the Button, depending on whether ClickerController.Money covers
 * build.Cost. Awake seeds the CBuild with level 0 and the inspector balance values. A click spends
 * the money, levels the build up, doubles its cost and goods, then refreshes the labels and,
 * through the sibling CInfoElement, the info panel. At MAX_LEVEL the button stays disabled, the
 * price panel is hidden and the image is kept white.
 */
using UnityEngine;
using UnityEngine.UI;

public class CButton : MonoBehaviour
{
    /// <summary>
    /// Purchase cap: at this level Click stops upgrading, UpdInteractable disables the button and
    /// UpdateNum hides panMoney.
    /// </summary>
    public const int MAX_LEVEL = 15;

    public int balanceCost; // стоимость 
    public int balanceGoods; // получаемых товаров

    public CBuild build;
    public Button button;
    public Image imageBuild;
    public Text numLevel;
    public Text numMoney;
    public GameObject panMoney;

    bool showImgBuild; // показывать картинку с шаблона - времени покупки
    Color fxColorTo;
    CInfoElement info;

    private void Awake()
    {
        info = GetComponent<CInfoElement>();

        // Seeding in Awake means Start and the first Update already see a valid cost. The doubling
        // in UpdateBalance starts from these inspector values, e.g. balanceCost 10 gives 10, 20,
        // 40 and so on.
        build.Level = 0;
        build.Cost = balanceCost;
        build.Goods = balanceGoods;
    }

    void Start()
    {
        UpdateNum();
        UpdImgBuild();
        UpdInteractable();
    }

    void Update()
    {
        FXImgColor();
        UpdInteractable();
    }
    // PFX
    void FXImgColor()
    {
        // current
        if (ClickerController.Money < build.Cost)
        {
            if (fxColorTo != Color.black)
            {
                fxColorTo = Color.black;
            }
        }
        else
        {
            if (fxColorTo != Color.white)
            {
                fxColorTo = Color.white;
            }
        }

        // Max level overrides the money check, so a maxed building never fades to black.
        if (build.Level >= MAX_LEVEL)
        {
            if (fxColorTo != Color.white)
            {
                fxColorTo = Color.white;
            }
        }

        if (imageBuild.color != fxColorTo)
        {
            // Lerp by deltaTime*2 moves the color a fraction of the remaining gap each frame, so
            // it eases toward fxColorTo instead of snapping.
            imageBuild.color = Color.Lerp(imageBuild.color, fxColorTo, Time.deltaTime * 2);
        }
    }

    // нажатие на кнопку покупки
    public void Click()
    {
        // The money check comes first, so too little money goes to MsgNoMoney even at max level.
        // With enough money at max level, nothing happens.
        if (ClickerController.Money >= build.Cost)
        {
            if (build.Level < CButton.MAX_LEVEL)
            {
                ClickerController.Money -= build.Cost;

                // UpdateBalance must run before UpdateNum so the labels show the new level and the
                // doubled cost.
                UpdateBalance();
                build.ClickFX();

                UpdateNum();

                info.UpdateView();
            }
        }
        else
        {
            MsgNoMoney();
        }
    }

    public void PoinerEnter() // наведение
    {
        build.ShowPointer = true;

    }

    public void PoinerExit() // НЕ наведение
    {
        build.ShowPointer = false;
    }

    // ПОВЫШЕНИЕ УРОВНЯ И БАЛАНСА
    void UpdateBalance()
    {
        build.LevelUp();

        // Doubling compounds: after n clicked upgrades Cost is balanceCost*2^n, e.g. 10 becomes
        // 10*2^15 = 327680 at MAX_LEVEL.
        build.Cost = build.Cost * 2; // стоимость прирастает на 100%
        build.Goods = build.Goods * 2; // получаемые товары прирастают на 100%
    }

    void MsgNoMoney()
    {
    }

    // обновляем значения надписей
    public void UpdateNum()
    {
        // Concatenating with string.Empty turns the int level into text.
        numLevel.text = string.Empty + build.Level;
        numMoney.text = ClickerController.GetStringNum(build.Cost);

        if (build.Level >= MAX_LEVEL)
        {
            panMoney.SetActive(false);
        }
        else
        {
            panMoney.SetActive(true);
        }
    }

    // обновляем состояние кнопки
    void UpdInteractable()
    {
        // если денег нет блокируем
        if (button.interactable && ClickerController.Money < build.Cost)
        {
            // Each check writes only when the state actually changes. The max-level check runs
            // last, so it overrides a re-enable made in the same call.
            button.interactable = false;
        }

        // если денги появились разблокируем
        if (!button.interactable && ClickerController.Money >= build.Cost)
        {
            button.interactable = true;
        }

        // если достигли максимума блокируем кнопку
        if (build.Level >= MAX_LEVEL)
        {
            button.interactable = false;
        }
    }

    // обновляем цвет картинки если нету
    void UpdImgBuild()
    {
        // достаточно денег
        if (ClickerController.Money >= build.Cost)
        {
            // Unlike FXImgColor this sets the color directly, so the first frame shows the right
            // color without a fade.
            imageBuild.color = Color.white;
        }
        else // денег нет
        {
            if (build.Level < MAX_LEVEL)
            {
                imageBuild.color = Color.black;
            }
        }

        // достигнут максимум покупок
        if (build.Level >= MAX_LEVEL)
        {
            imageBuild.color = Color.white;
        }
    }
}
