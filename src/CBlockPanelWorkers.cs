/*
 * A worker badge with a number, a radial timer fill and a pop effect. FxPlay snaps the scale to
 * 0.4, then Update eases it back to 0.7.
 */
using UnityEngine;
using UnityEngine.UI;

public class CBlockPanelWorkers : MonoBehaviour
{
    public Text num;
    public Image timer;

    private bool fxPlay;

    void Update()
    {
        if(fxPlay)
        {
            // Lerp with deltaTime × 6 closes part of the gap each frame and only approaches 0.7.
            // The 0.695 limit ends the effect and snaps the scale to exactly 0.7.
            float size = Mathf.Lerp(transform.localScale.x ,0.7f, Time.deltaTime * 6f);
            transform.localScale = new Vector3(size, size, 0.7f);
            if (size >= 0.695f)
            {
                transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                fxPlay = false;
            }
        }
    }
    public float SetTime
    {
        set { timer.fillAmount = value; }
    }
    public int SetNumber
    {
        set { num.text = "" + value; }
    }
    public bool Show
    {
        set { this.gameObject.SetActive(value); }
    }
    public void FxPlay()
    {
        // Calls made while the effect is running are ignored, so it is never restarted halfway.
        if (!fxPlay)
        {
            fxPlay = true;
            transform.localScale = new Vector3(0.4f, 0.4f, 1f);
            
        }
    }
}
