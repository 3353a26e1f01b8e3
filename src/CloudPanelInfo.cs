/*
 * The status row of the cloud. Set makes it visible and picks the text and icon by InfoType.
 * Failure states get a localized message and an icon, and the semaphore states get the job's
 * localized tag with the semaphore icon. The building types show the description text with the
 * icon hidden. HideAll turns the row off.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloudPanelInfo : MonoBehaviour
{
    public Text text;
    public Image ico;

    public Sprite sNoPath;
    public Sprite sNoGoods;
    public Sprite sSimaphore;
    public Sprite noWorkers;

    public void Set(InfoType i, Job job)
    {
        gameObject.SetActive(true);
        ico.gameObject.SetActive(true);
        // The text is cleared first, so an InfoType with no branch below shows empty text. The
        // icon stays active with whatever sprite it had.
        text.text = string.Empty;

        if (i == InfoType.NoPath)
        {
            text.text = Localization.GetText("NO-PASSING");
            ico.sprite = sNoPath;
        }
        if (i == InfoType.NoWorkers)
        {
            text.text = Localization.GetText("WORKER-NOT-AVAILABLE");
            ico.sprite = noWorkers;
        }
        if (i == InfoType.NoGoods)
        {
            text.text = Localization.GetText("NOT-ENOUGH-RESOURCES!");
            ico.sprite = sNoGoods;
        }
        // Both semaphore states share the same text and icon.
        if(i == InfoType.Simaphore || i == InfoType.SimaphoreTrainStoping)
        {
            text.text = Localization.GetText(job.GetDescriptionsTag());
            ico.sprite = sSimaphore;
        }
        if (i == InfoType.Office)
        {
            text.text = job.GetDescriptions();
            ico.gameObject.SetActive(false);
        }
        if (i == InfoType.PastOffice)
        {
            text.text = job.GetDescriptions();
            ico.gameObject.SetActive(false);
        }
        if (i == InfoType.Factory || i == InfoType.FactoryMaxLevel)
        {
            text.text = job.GetDescriptions();
            ico.gameObject.SetActive(false);
        }
        // These three types use the localized tag rather than the raw description.
        if(i == InfoType.Watertower  || i == InfoType.Logging || i == InfoType.StoneMarket)
        {
            text.text = Localization.GetText(job.GetDescriptionsTag());
            ico.gameObject.SetActive(false);
        }
        if (i == InfoType.GoobsBase)
        {
            text.text = job.GetDescriptions();
            ico.gameObject.SetActive(false);
        }
        if (i == InfoType.GoobsBaseRepaer)
        {
            text.text = Localization.GetText("I-51");
            // This reuses the NoPath icon.
            ico.sprite = sNoPath;
        }
    }
    public void HideAll()
    {
        gameObject.SetActive(false);
    }
}
