/*
 * Goods that come back by themselves: once hidden, Update counts up to timerToRestoring and then
 * shows them again.
 */
using UnityEngine;

public class JobGoodsRestoring : JobGoods
{
    float tim;

    public float timerToRestoring = 1f;

    /// <summary>
    /// Starts true so the first countdown waits until the goods are first hidden.
    /// </summary>
    bool showing = true;

    protected override void Update()
    {
        base.Update();

        if (!showing)
        {
            tim += Time.deltaTime;

            if (tim >= timerToRestoring)
            {
                Show = true;

                tim = 0;
            }
        }
    }

    public override bool Show
    {
        set
        {
            if (value)
            {
                // Reappearing goods can be taken again and raise dust.
                Status = JobStatus.Waiting;

                ControllerFx.Add(FxType.Dust, transform.position);
            }

            showing = value;

            foreach (Renderer ren in renderElements)
                ren.enabled = value;
        }
    }
}
