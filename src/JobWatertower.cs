/*
 * Adds a dust effect every half second while the inherited building job is repaired and working.
 */
using UnityEngine;

public class JobWatertower : JobBuildingBarterTrain
{
    float timerFx;

    protected override void Update()
    {
        base.Update();

        if (!repair && working)
        {
            if ((timerFx += Time.deltaTime) >= 0.5f)
            {
                timerFx = 0;

                ControllerFx.Add(FxType.Dust, transform.position);
            }
        }
    }
}
