using UnityEngine;

/// <summary>
/// Saves and loads the clicker state through Profile; it also tracks completion of the tutorial.
/// </summary>
public class CControllerSave : MonoBehaviour
{
    /// <summary>
    /// 20 builds, with 3 ints per worker slot, give 60 worker values; builds and workers must each
    /// have at least 20 entries.
    /// </summary>
    const int MAX_VAL_BUILD = 20;
    const int MAX_VAL_WORKERS = 60;

    public CBuild[] builds;
    public CButtonWorker[] workers;
    
    bool helpEndScan;

    static CControllerSave _this;

    bool reset;

    float timerPauseSaving;

    bool loadInUpadate; // загрузка выполняется в первом Update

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
        if (!loadInUpadate)
        {
            // Loading is deferred to the first Update so that every Awake and Start, including the
            // CButton defaults, has already run.
            loadInUpadate = true;

            Loading();

            if (ClickerController._this.payedCredit == 1)
            {
                CBlockMoney._this.HidePayPanel(); // сокрываем панель кретита
            }

            if (ClickerController._this.skipeHelp == 1)
            {
                HelpController.Skip(); // отключаем объект помощи
                HelpSkipBut.Hide(); // сработает только авторе, т.к. на последующих уровнях кнопка уже не создастся
            }

            CInfoPanel.HideAll(); // дефольт выключение инфо
        }

        // First waits for the help to become active, then marks it passed once it deactivates.
        if (!helpEndScan && ClickerController._this.skipeHelp == 0)
        {
            if (HelpController.Activate())
            {
                helpEndScan = true;
            }
        }

        if (helpEndScan)
        {
            if (!HelpController.Activate())
            {
                ClickerController._this.skipeHelp = 1; // обучение пройдено - значение сохраняется в файл
                helpEndScan = false;
            }
        }

        if (timerPauseSaving > 0)
        {
            timerPauseSaving -= Time.deltaTime;
        }
    }

    void Saving()
    {
        // After a reset, saving is blocked for the rest of the scene so the zeroed profile is not
        // overwritten; saves during play are otherwise throttled to one per 3 s.
        if (!reset && timerPauseSaving <= 0)
        {
            timerPauseSaving = 3; // каждые три секунды

            // сохранность чисел фиксированная - подгоняем под неё
            int[] arr = new int[CControllerSave.MAX_VAL_BUILD];
            int[] arrWorkers = new int[CControllerSave.MAX_VAL_WORKERS];
            long[] arrControl = new long[4];

            int indexW = 0;
            for (int i = 0; i < CControllerSave.MAX_VAL_BUILD; i++)
            {
                arr[i] = builds[i].Level;

                arrWorkers[indexW++] = workers[i].GetCountWorker;
                // Timers are stored as rounded ints; SetState adds random jitter back on load.
                arrWorkers[indexW++] = Mathf.RoundToInt(workers[i].TimerWorkig);
                arrWorkers[indexW++] = Mathf.RoundToInt(workers[i].TimerAddGoods);
            }

            arrControl[0] = ClickerController.Money;
            arrControl[1] = ClickerController.Goods;
            arrControl[2] = ClickerController._this.skipeHelp;
            arrControl[3] = ClickerController._this.payedCredit;

            Profile.SetLineInt(Profile.Keys.ClickerBuilds, arr, CControllerSave.MAX_VAL_BUILD, true);
            Profile.SetLineInt(Profile.Keys.ClickerWorkers, arrWorkers, CControllerSave.MAX_VAL_WORKERS, true);
            Profile.SetLineLong(Profile.Keys.ClickerControl, arrControl, 4, true);
        }
    }

    void Loading()
    {
        int[] arr = Profile.GetLineInt(Profile.Keys.ClickerBuilds, true);
        int[] arrWorkers = Profile.GetLineInt(Profile.Keys.ClickerWorkers, true);
        long[] arrControl = Profile.GetLineLong(Profile.Keys.ClickerControl, true);

        ClickerController.Money = arrControl[0];
        ClickerController.Goods = arrControl[1];
        ClickerController._this.skipeHelp = (int)arrControl[2];
        ClickerController._this.payedCredit = (int)arrControl[3];

        int indexW = 0;
        for (int i = 0; i < CControllerSave.MAX_VAL_BUILD; i++)
        {
            builds[i].SetLevel(arr[i]);
            // The arguments are evaluated left to right, so the order must stay count, work timer,
            // goods timer, matching Saving.
            workers[i].SetState(arrWorkers[indexW++], arrWorkers[indexW++], arrWorkers[indexW++]);
        }

        // Refreshes the labels after SetLevel has changed levels that the buttons show.
        CButton[] arrCB = FindObjectsOfType<CButton>();
        foreach (CButton cb in arrCB)
        {
            cb.UpdateNum();
        }
    }

    // полный сброс
    public static void Reset()
    {
        _this.reset = true;

        Profile.SetLineInt(Profile.Keys.ClickerBuilds, new int[CControllerSave.MAX_VAL_BUILD], CControllerSave.MAX_VAL_BUILD, true);
        Profile.SetLineInt(Profile.Keys.ClickerWorkers, new int[CControllerSave.MAX_VAL_WORKERS], CControllerSave.MAX_VAL_WORKERS, true);
        Profile.SetLineLong(Profile.Keys.ClickerControl, new long[4], 4, true);
        // Slots 0 and 1 of the control line are money and goods, so a reset starts with 100 of
        // each.
        Profile.SetLineLong(Profile.Keys.ClickerControl , 0, ClickerController.MONEY, 4, true); // для демки новой сразу 100 монет и 100 товаров
        Profile.SetLineLong(Profile.Keys.ClickerControl, 1, ClickerController.GOODS, 4, true);
    }

    // запуск сохранения из других класов
    // The save made on leaving the scene (now) skips the 3 s throttle.
    public static void Save(bool now = false)
    {
        if (now)
            _this.timerPauseSaving = 0;

        _this.Saving();
    }
}
