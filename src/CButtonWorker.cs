/*
 * Sells workers who, while any are hired, periodically turn goods into money through
 * ClickerController.JobWorker. Update advances two timers: timerAddGoods counts down to the next
 * payout of goodsAdd per worker, and timerWorkig counts up to timeWork. When timerWorkig reaches
 * timeWork, one worker is removed and both timers restart; when the count hits zero, work stops
 * and the blockWorkers panel hides. The CountWorker property keeps the panel's number in step with
 * countWorker. SetState restores the count and timers from saved values, and the three getters
 * expose them for saving.
 */
using UnityEngine;
using UnityEngine.UI;

public class CButtonWorker : MonoBehaviour
{
    public int cost; // стоимость
    public float timeWork; // время работы рабочего
    public int goodsAdd; // количество добавляемых товаров
    public float timeToAddGoods; // интервал времени между добавлениями товаров
    public CBlockPanelWorkers blockWorkers;
    public Button button;
    public Image imageBuild;
    public Image ImageMoney;
    public Text numMoney;

    bool showImgBuild;
    Color fxColorTo;

    bool startWork; // идёт работа
    float timerWorkig; // таймер работы
    float timerAddGoods; // таймер добавления товаров

    int countWorker = 0; // количество работников
    CInfoElement info;

    void Start()
    {
        info = GetComponent<CInfoElement>();

        UpdateNum();
        UpdImgBuild();
        UpdInteractable();

        blockWorkers.Show = false;
    }

    void Update()
    {
        FXImgColor();
        UpdInteractable();

        if (startWork)
        {
            // таймер для условия конца работы
            timerWorkig += Time.deltaTime;
            // таймер добавления товаров
            timerAddGoods -= Time.deltaTime;
            if (timerAddGoods <= 0)
            {
                timerAddGoods = timeToAddGoods;
                // The payout scales with the current count, e.g. goodsAdd 2 with 3 workers
                // converts 6 goods per tick. The timer is reset to the full interval, so any time
                // overshot past zero is dropped.
                ClickerController._this.JobWorker(goodsAdd * countWorker);
            }

            // This is the fraction of the current work period, from 0 up to about 1, fed to the
            // panel's progress display.
            blockWorkers.SetTime = timerWorkig / timeWork;

            if (timerWorkig >= timeWork)
            {
                // Workers expire one at a time. Each full timeWork removes one and zeroes both
                // timers, so the next frame pays out at once and the remaining workers start a
                // fresh period.
                CountWorker--; // понижаем количество рабочих
                // обнуляем таймеры
                timerWorkig = timerAddGoods = 0;

                if (CountWorker <= 0)
                {
                    blockWorkers.Show = false;
                    startWork = false;
                }
            }
        }
    }

    // PFX
    void FXImgColor()
    {
        // current
        if (ClickerController.Money < cost)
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

        if (imageBuild.color != fxColorTo)
        {
            imageBuild.color = Color.Lerp(imageBuild.color, fxColorTo, Time.deltaTime * 2);
        }
    }

    public void Click()
    {
        if (ClickerController.Money >= cost)
        {
            // Hiring cap: at 9999 workers, a click with enough money does nothing.
            if (CountWorker < 9999)
            {
                CNumFxController.Add("+1", Input.mousePosition);

                ClickerController.Money -= cost;
                CountWorker++; // повышаем количество рабочих

                blockWorkers.FxPlay();

                // если ещё не идёт работа а значит анимация, то запускаем
                if (!startWork)
                {
                    // Only a hire made while no work is running opens the panel. Hiring during a
                    // running period adds to the count without restarting the timers.
                    blockWorkers.Show = true;
                    blockWorkers.SetTime = 1; // закрашиваем секции до конца
                }

                UpdInteractable();
                // From the next Update the timers run. Because timerAddGoods is 0 on a fresh
                // start, a payout is attempted immediately.
                startWork = true;

                info.UpdateView();
            }
        }
        else
        {
            MsgNoMoney();
        }
    }

    /// <summary>
    /// All changes to the count in this class go through this setter, so blockWorkers shows the
    /// current number.
    /// </summary>
    int CountWorker
    {
        get { return countWorker; }
        set
        {
            countWorker = value;
            blockWorkers.SetNumber = countWorker;
        }
    }

    void MsgNoMoney()
    {
    }

    // обновляем значения надписей
    void UpdateNum()
    {
        numMoney.text = ClickerController.GetStringNum(cost);
    }

    // обновляем состояние кнопки
    void UpdInteractable()
    {
        // если денег нет блокируем
        if (button.interactable && ClickerController.Money < cost)
        {
            // Unlike CButton there is no upper-limit check here, so the button stays enabled at
            // 9999 workers if there is enough money.
            button.interactable = false;
        }

        // если денги появились разблокируем
        if (!button.interactable && ClickerController.Money >= cost)
        {
            button.interactable = true;
        }

    }

    // обновляем цвет картинки если нету
    void UpdImgBuild()
    {
        // достаточно денег
        if (ClickerController.Money >= cost)
        {
            imageBuild.color = Color.white;
        }
        else // денег нет
        {
            imageBuild.color = Color.black;
        }
    }

    // ЗАГРУЗКА СОХРАНЕНИЙ
    public int GetCountWorker { get { return countWorker; } }
    public float TimerWorkig { get { return timerWorkig; } }
    public float TimerAddGoods { get { return timerAddGoods; } }

    /// <summary>
    /// The timers arrive as whole seconds because saving rounds them, and a random 0 to 0.9 s is
    /// added to each. With a count of 0, the saved timers are ignored and startWork is left as it
    /// was.
    /// </summary>
    public void SetState(int count, int timeW, int timeG)
    {
        CountWorker = count;
        if (CountWorker > 0)
        {
            // наполняем таймеры сохранёнными значениями плюс немного рандома
            timerWorkig = timeW + Random.Range(0, 0.9f);
            timerAddGoods = timeG + Random.Range(0, 0.9f);

            blockWorkers.Show = true;
            // The panel opens at the restored progress, not the full bar that a fresh hire sets.
            blockWorkers.SetTime = timerWorkig / timeWork;

            UpdInteractable();
            startWork = true;

            info.UpdateView();
        } 
    }
}
