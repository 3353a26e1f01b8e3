/*
 * Holds the clicker's money and goods in one scene instance reached through the static _this. They
 * are exposed as static properties whose setters also refresh the on-screen counters. Clicking the
 * centre converts goods into money at a rate that grows with the stock, and workers convert goods
 * through JobWorker. Each conversion spawns a floating text and plays the click sound. In demo
 * mode, holding more than 1000 money builds up time toward a one-time scene switch, and Escape
 * opens the menu when the game is not paused and help is not active.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClickerController : MonoBehaviour
{
    public const int MONEY = 100;
    public const int GOODS = 100;

    public static ClickerController _this;

    public Text numMoney;
    public Text numGoods;

    public AudioClip sClick;
    public CBase cBase;

    long money;
    long goods;

    bool loadDemoScene;
    float loadDemoSceneTime;

    //---//
    // отслежка статуса обучения и кредита                  -
    public int skipeHelp;                                   // менять при изменениях в CControllerSave!!!
    public int payedCredit;                                 // идёт сохранение переменной в файл Profile
    //---//

    void Awake()
    {
        _this = this;
    }

    void OnDestroy()
    {
        _this = null;
    }

    void Start()
    {

    }

    void Update()
    {
        // loadDemoSceneTime grows only while money stays above 1000 and is not reset when money
        // drops, so the 5 s can be spread over several stretches.
        if (!loadDemoScene && Scenes.DEMO_MODE && Money > 1000)
        {
            loadDemoSceneTime += Time.deltaTime;
            // грузим demo спешл, время 5 секунд
            if (loadDemoSceneTime > 5)
            {
                loadDemoScene = true;
                ScreenFade.SwitchScene(Scenes.NameDemoSpecialScreen, false);
            }
        }

        // PAUSE with ESC button
        if (!TimePause.Pause && Input.GetKeyDown(KeyCode.Escape) && !HelpController.Activate())
        {
            UIPanelLoader.LoadPanel(UIPanels.Menu); // пауза с сохранением в меню
        }
    }

    public void ClickOnCentr()
    {
        int value = 1;

        // Tiers are checked in rising order, so the last test that passes wins, e.g. Goods 1500
        // passes >100 and >1000 and gives 5.
        if (Goods > 100) { value = 2; }
        if (Goods > 1000) { value = 5; }
        if (Goods > 10000) { value = 10; }
        if (Goods > 100000) { value = 20; }
        if (Goods > 1000000) { value = 40; }
        if (Goods > 10000000) { value = 80; }
        if (Goods > 20000000) { value = 100; }
        if (Goods > 50000000) { value = 1000; }
        if (Goods > 100000000) { value = 10000; }
        if (Goods > 500000000) { value = 100000; }

        // Each tier's value is below its threshold, so this holds whenever Goods is at least 1.
        // The else branch is reached only with Goods at 0 or below.
        if (Goods >= value)
        {
            cBase.StartAnim(); // анимация клика по кубу
            Goods -= value; // отнимаем товары
            Money += value; // прибавляем монетки
            AddClickText(value); // добавляем анимацию
        }
        else // если товары меньше чем надо - просто прибавляем сколько есть
        {
            if (Goods != 0)
            {
                cBase.StartAnim(); // анимация клика по кубу

                long x = Goods; // x - буфер
                Goods -= x;
                Money += x;

                AddClickText(x);
            }
        }
    }

    public void JobWorker(int count) // с рабочим
    {
        // The comparison is strictly greater and there is no partial payout, so equal stock
        // converts nothing, e.g. 6 goods against a payout of 6.
        if (Goods > count)
        {
            Goods -= count;
            Money += count;

            AddClickText(count, true);
        }
    }

    // добавление надписи
    void AddClickText()
    {
        CNumFxController.Add("+1$",Input.mousePosition);
        Sound.Play(sClick);
    }

    void AddClickText(long count)
    {
        CNumFxController.Add("+" + count + "$", Input.mousePosition);
        Sound.Play(sClick);
    }

    void AddClickText(long count, bool rndPos)
    {
        Vector3 rp;
        if (!rndPos)
        {
            rp = Input.mousePosition;
        }
        else
        {
            // Worker income appears near the screen centre, offset at random by up to about 45 px
            // horizontally and 35 px vertically, because no pointer position applies.
            rp = new Vector3(Screen.width / 2f + Random.Range(-45,45), Screen.height / 2f + Random.Range(-35, 35), 0);
        }

        CNumFxController.Add("+" + count + "$", rp);
        Sound.Play(sClick);
    }

    // свойства

    public static long Money
    {
        get { return _this.money; }
        set
        {
            // Values above this limit are ignored, leaving the old amount and label unchanged.
            if (value <= 999999999999999999)
            {
                _this.money = value;
                _this.numMoney.text = GetStringNum(_this.money);
            }
        }
    }

    public static long Goods
    {
        get { return _this.goods; }
        set
        {
            if (value <= 999999999999999999)
            {
                _this.goods = value;
                _this.numGoods.text = GetStringNum(_this.goods);
            }
        }
    }

    public static string GetStringNum(long num)
    {
        // Zero and single digits are returned plainly because the 0,0 format pads to two digits,
        // e.g. 5 would become 05.
        if (num == 0) { return "0"; }
        if (num < 10) { return string.Empty + num; }
        return string.Format("{0:0,0}", num);
    }
}
