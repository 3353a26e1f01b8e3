/*
 * The progress row of the cloud. Set shows a localized label and binds a Job. Update then copies
 * GetProgress into the bar each frame until HideAll unbinds it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloudPanelProgress : MonoBehaviour
{
    public Text text;
    public Image line;

    private Job jobActive;

    private void Update()
    {
        if(jobActive != null)
        {
            line.fillAmount = jobActive.GetProgress();
        }
    }
    public void Set(string locTag, Job job)
    {
        gameObject.SetActive(true);
        text.text = Localization.GetText(locTag);
        jobActive = job;
        // The fill is set right away, so it is correct before the first Update.
        line.fillAmount = jobActive.GetProgress();
    }
    public void HideAll()
    {
        gameObject.SetActive(false);
        jobActive = null;
    }
}
