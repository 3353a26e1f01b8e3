/*
 * A single tooltip cloud (static _this) placed over a Job. ShowPrice lists the goods to pay, the
 * goods earned and any that are missing. ShowNoGoods and ShowInfo show a status line, a progress
 * bar or an earnings line, some with a 3‑second auto‑hide. jobOld and infoOld record what is on
 * screen, so repeat calls with the same job or info do not rebuild it; HidePanel and UpdateEvent
 * clear them. SetPosition maps the job's position to the screen and keeps the panel inside it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloudPanel : MonoBehaviour
{
    /// <summary>
    /// A rich-text colour for the "not enough" title.
    /// </summary>
    private const string RED_COLOR = "#FF9966";

    public static CloudPanel _this;
    public RectTransform rtPanelSize;
    public RectTransform rtCanvas;
    public GameObject goPanel;
    public Text textTitle;
    public Text textDescription;
    public CloudPanelLine[] lines;
    public CloudPanelLineIcoText lineIcoText;
    public CloudPanelProgress lineProgress;
    public CloudPanelInfo lineInfo;
    public GameObject prefArrowPointer;

    private Job jobOld;
    private InfoType infoOld;
    private bool showing;
    /// <summary>
    /// Seconds left before the auto‑hide; 0 means no timer is running.
    /// </summary>
    private float timeToHide;
    private Job setPosOldJob;
    private Vector2 setPosOldSize;

    private void Awake()
    {
        _this = this;
    }
    private void OnDestroy()
    {
        _this = null;
    }
    private void Start()
    {
        HidePanel();
    }
    private void Update()
    {
        if(timeToHide > 0f)
        {
            timeToHide -= Time.deltaTime;
            if(timeToHide <= 0f)
            {
                HidePanel();
            }
        }
        // When the panel's layout size changes after new content, it is placed again over the same
        // job.
        if(Showing && setPosOldSize != rtPanelSize.sizeDelta)
        {
            SetPosition(setPosOldJob);
        }
    }

    public void ShowPrice(Job job)
    {
        // A repeat call for the job already shown is skipped, and a different job rebuilds the
        // panel.
        if (jobOld != job)
        {
            jobOld = job;
            ShowPanel();
            HideLines();
            // This is cleared so that a later ShowInfo call always rebuilds the panel.
            infoOld = InfoType.None;
            textTitle.gameObject.SetActive(true);
            // A non-empty tag is localized, and otherwise the job's raw description is used.
            if (job.GetDescriptionsTag() != string.Empty)
            {
                textTitle.text = Localization.GetText(job.GetDescriptionsTag());
            }
            else
            {
                textTitle.text = job.GetDescriptions();
            }
            // pos is the next free row. Rows fill in order, so up to three lines are used.
            int pos = 0;
            if(job.balance.payGoods.Length > 0)
            {
                lines[pos].gameObject.SetActive(true);
                lines[pos++].SetLine(Localization.GetText("NEEDED"), job.balance.payGoods, job.balance.payCount);
            }
            if(job.balance.barterGoods.Length > 0)
            {
                lines[pos].gameObject.SetActive(true);
                lines[pos++].SetLine(Localization.GetText("EARN"), job.balance.barterGoods, job.balance.barterCount);
            }
            // The red row for missing goods appears only when the Bank cannot cover the payment.
            if (!Bank.IsGoods(job.balance.payGoods, job.balance.payCount))
            {
                Goods[] goods;
                int[] cost;
                Bank.GetNoGoodsList(job.balance.payGoods, job.balance.payCount, out goods, out cost);
                lines[pos].gameObject.SetActive(true);
                lines[pos++].SetLine("<color=" + RED_COLOR + ">" + Localization.GetText("NOT-ENOUGH") + "</color>", goods, cost);
            }

            SetPosition(job);
        }
    }
    public void ShowNoGoods(Job job)
    {
        ShowPanel();
        HideLines();
        // Unlike ShowPrice, this always rebuilds, and it leaves jobOld and infoOld as they were.
        StartTimerToHide();

        int pos = 0;
        lineInfo.Set(InfoType.NoGoods, job);
        
        if (!Bank.IsGoods(job.balance.payGoods, job.balance.payCount))
        {
            Goods[] goods;
            int[] cost;
            Bank.GetNoGoodsList(job.balance.payGoods, job.balance.payCount, out goods, out cost);
            // This also plays the bank display's effect for each missing good.
            GUIBank.PlayFXNotGoods(goods);
            lines[pos].gameObject.SetActive(true);
            lines[pos++].SetLine("<color=" + RED_COLOR + ">" + Localization.GetText("NOT-ENOUGH") + "</color>", goods, cost);
        }

        SetPosition(job);
    }
    public void ShowInfo(InfoType i, Job job)
    {
        // Some states stick. While NoPath is shown, any new info is replaced by NoPath. NoWorkers
        // sticks too when the job is the same. Because i then equals infoOld, the check below
        // skips the rebuild.
        if (infoOld == InfoType.NoPath ||
            (infoOld == InfoType.NoWorkers && (jobOld == job)))
        {
            i = infoOld;
        }

        if(i != infoOld)
        {
            jobOld = job;
            infoOld = i;
            ShowPanel();
            HideLines();
            lineInfo.Set(i, job);

            if(i == InfoType.Factory)
            {
                lineProgress.Set("PROCESSING.", job);
            }

            if (i == InfoType.Simaphore)
            {
                lineProgress.Set("ARRIVAL", job);
            }

            if (i == InfoType.SimaphoreTrainStoping)
            {
                lines[0].gameObject.SetActive(true);
                lines[0].SetLine(Localization.GetText("EARN"), new Goods[] { Goods.Cash }, new int[] { BalanceLevel._this.GetRentOnLevel() });
            }

            if(i == InfoType.GoobsBase)
            {
                int cash = ((JobGoodsBase)job).cash;
                if (cash != 0)
                {
                    lines[0].gameObject.SetActive(true);
                    // The earnings are JobGoodsBase.GetgoodsCount times this base's cash. For
                    // example, 4 × 5 shows 20.
                    lines[0].SetLine(Localization.GetText("EARN"), new Goods[] { Goods.Cash }, new int[] { JobGoodsBase.GetgoodsCount * cash });
                }
            }

            if (i == InfoType.NoGoods || i == InfoType.NoPath || i == InfoType.NoWorkers)
            {
                StartTimerToHide();
            }

            // An arrow is spawned 1.2 units below each job that blocks the path.
            if (i == InfoType.NoPath && job.IsBlockJobs())
            {
                foreach (var item in job.jobsBlockMove)
                {
                    Instantiate(prefArrowPointer, item.transform.position - new Vector3(0f, 1.2f, 0f), new Quaternion());
                }
            }

            if (i == InfoType.GoobsBaseRepaer)
            {
                Instantiate(prefArrowPointer, JobGoodsBase._this.transform.position - new Vector3(0f, 0f, 0f), new Quaternion());
            }

            SetPosition(job);
        }
    }

    private void ShowPanel()
    {
        // This hides the info and progress rows and cancels the timer. Each caller then turns on
        // only what it needs.
        lineInfo.HideAll();
        lineProgress.HideAll();
        timeToHide = 0f;
        goPanel.SetActive(true);
        showing = true;
    }
    public bool Showing
    {
        get
        {
            return showing;
        }
    }
    public void HidePanel()
    {
        lineInfo.HideAll();
        lineProgress.HideAll();
        showing = false;
        timeToHide = 0f;
        jobOld = null;
        infoOld = InfoType.None;
        goPanel.SetActive(false);
    }
    private void StartTimerToHide()
    {
        timeToHide = 3f;
    }
    private void HideLines()
    {
        textTitle.gameObject.SetActive(false);
        for (int i = 0; i < lines.Length; i++)
        {
            lines[i].HideAll();
            lines[i].gameObject.SetActive(false);
        }
    }
    private void SetPosition(Job job)
    {
        setPosOldJob = job;
        setPosOldSize = rtPanelSize.sizeDelta;
        // The panel is offset by cloudPanelMoveUp along z. If that lands at z ≥ 4,
        // cloudPanelMoveDown is used instead.
        Vector3 pos = job.GetPos + new Vector3(0f, 0f, job.cloudPanelMoveUp);
        if (pos.z >= 4f) pos = job.GetPos + new Vector3(0f, 0f, job.cloudPanelMoveDown);
        transform.position = Camera.main.WorldToScreenPoint(pos);
        // The position is treated as the panel's centre. Half its size in pixels is sizeDelta / 2
        // × the canvas scale. For example, width 300 at scale 2 gives half 300 px, so x = 100
        // moves to 300 and the panel stays on screen.
        float yy = (rtPanelSize.sizeDelta.x / 2) * rtCanvas.localScale.x;
        if (transform.position.x - yy < 0)
            transform.position = new Vector3(yy, transform.position.y, transform.position.z);
        if (transform.position.x + yy > Screen.width)
            transform.position = new Vector3(Screen.width - yy, transform.position.y, transform.position.z);
        yy = (rtPanelSize.sizeDelta.y / 2) * rtCanvas.localScale.y;
        if (transform.position.y - yy < 0)
            transform.position = new Vector3(transform.position.x, yy, transform.position.z);
        if (transform.position.y + yy > Screen.height)
            transform.position = new Vector3(transform.position.x, Screen.height - yy, transform.position.z);
    }
    public static void UpdateEvent()
    {
        // This clears the state without hiding goPanel or its rows, so the next Show call rebuilds
        // even for the same job.
        _this.showing = false;
        _this.timeToHide = 0f;
        _this.jobOld = null;
        _this.infoOld = InfoType.None;
    }
}
