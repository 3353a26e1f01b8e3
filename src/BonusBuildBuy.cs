/*
 * Adds a buy button to a bonus building. On start it replays the stage count saved in the profile.
 * Each click moves the building up a stage, saves it, spawns an effect and spends one upgrade from
 * BonusPanels. Update shows the button again 0.7 s after a buy. It hides the button while
 * HelpController blocks clicks, and for good once no upgrades remain.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusBuildBuy : MonoBehaviour
{
    private BonusBuild build;
    public Button button;
    public BonusInfoPanel panel;
    public GameObject prefFx;
    public Transform fxPos;
    public AudioClip[] audioFx;

    public int profID;

    private float timerBuyFx;
    private bool endCountUp;
    private bool buthide;

    // Use this for initialization
    void Start ()
    {
        build = GetComponent<BonusBuild>();
        // The profile slot at profID holds the number of stages bought. Calling StadiaUp that many
        // times rebuilds the mesh, the visibility and the stage‑1 point.
        int num = Profile.GetLineInt(Profile.Keys.BonusBuilds, true)[profID];
        for (int i = 0; i < num; i++)
        {
            build.StadiaUp();
        }
        if (build.IsComlite) button.gameObject.SetActive(false);
    }
    void Update()
    {
        // The two ifs are nested, so the buy timer only counts down before the upgrades run out.
        if(!endCountUp)
        if(timerBuyFx > 0)
        {
            timerBuyFx -= Time.deltaTime;
            if(timerBuyFx <= 0)
            {
                timerBuyFx = 0f;
                if (!build.IsComlite)
                {
                    if (!HelpController.IsBlockClickOnJob())
                    {
                        button.gameObject.SetActive(true);
                    }
                    else
                    {
                        buthide = true;
                    }
                }
            }
        }
        // Once no upgrades are left, endCountUp locks to true and the timer branch above never
        // shows the button again.
        if (!endCountUp && BonusPanels.GetCoutUp() == 0)
        {
            button.gameObject.SetActive(false);
            endCountUp = true;
        }
        if(!buthide && HelpController.IsBlockClickOnJob())
        {
            button.gameObject.SetActive(false);
            buthide = true;
        }
        // After the help block ends, the button comes back only if the building is not complete
        // and upgrades remain.
        if(buthide && !HelpController.IsBlockClickOnJob() && !build.IsComlite && BonusPanels.GetCoutUp() != 0)
        {
            buthide = false;
            button.gameObject.SetActive(true);
        }
    }
    public void ClickBuy()
    {
        if (!HelpController.IsBlockClickOnJob())
        {
            build.StadiaUp();
            Profile.SetLineInt(Profile.Keys.BonusBuilds, profID, build.GetStadia, 14, true);
            BuyFx();
            // DecCoutUp counts completion again from each building's current stage, so StadiaUp
            // must run before it.
            BonusPanels.DecCoutUp();
        }
    }
    private void BuyFx()
    {
        button.gameObject.SetActive(false);
        panel.PointOFF();
        timerBuyFx = 0.7f;
        Instantiate(prefFx, fxPos.position, new Quaternion());
    }
}
