/*
 * Queues mail jobs and reveals them one at a time at random intervals once the level timer has
 * started, up to the level's mail box count. Mails register through Actiate, return through
 * ToFreeList, and ShowInHelp reveals one at once; all three go through the static instance set in
 * Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class ControllerJobMail : MonoBehaviour
{
    float timerToShow;
    bool activate;
    public bool helpMode;
    int countShow;

    static ControllerJobMail _this;
    void Awake()
    {
        _this = this;
    }

    void OnDestroy()
    {
        _this = null;
    }

    // Use this for initialization
    void Start()
    {
        // The first mail comes after half the normal interval; e.g. 10 s gives 5 s.
        timerToShow = BalanceLevel._this.timerToShowMailBox / 2;
    }

    List<JobMail> listMail = new List<JobMail>();

    void Update()
    {
        if (!helpMode && GUILevelTimer.ClickToStart && !ControllerRent._this.IsFinishedLevel() && countShow < BalanceLevel._this.countMailBox)
        {
            if (listMail.Count > 0)
            {
                timerToShow -= Time.deltaTime;
                if (timerToShow <= 0)
                {
                    int want = Random.Range(0, listMail.Count);
                    JobMail m = listMail[want];
                    m.Show = true;
                    listMail.Remove(m);
                    // Float Random.Range includes both ends, so an interval of 10 gives a next
                    // delay from 9 to 12 seconds.
                    timerToShow = Random.Range(BalanceLevel._this.timerToShowMailBox - 1, BalanceLevel._this.timerToShowMailBox + 2);
                    countShow++;
                }
            }
        }
    }

    public static void Actiate(JobMail m)
    {
        _this.listMail.Add(m);
    }
    public static void ToFreeList(JobMail m)
    {
        _this.listMail.Add(m);
        // Lowering countShow lets the returned mail count against the limit again.
        _this.countShow--;
    }

    public static void ShowInHelp(JobMail mail)
    {
        // Revealing a help mail also leaves help mode, so the timed loop in Update resumes.
        _this.helpMode = false;
        _this.listMail.Remove(mail);
        _this.countShow++;
        mail.Show = true;
    }

    public static void HelpModeOff()
    {
        _this.helpMode = false;
    }
}
