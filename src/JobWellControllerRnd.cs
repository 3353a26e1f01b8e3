/*
 * On Awake, picks count distinct jobs at random from the list, clears the no-water flag on each,
 * and hands them to the mission block.
 */
using UnityEngine;
using System.Collections.Generic;

public class JobWellControllerRnd : MonoBehaviour
{
    public BalanceMissionBlock missionBlock;

    public int count;
    
    public List<Job> jobs = new List<Job>();
    
	void Awake ()
    {
        Job[] js = new Job[count];

        for (int i = 0; i < count; i++)
        {
            int rid = Random.Range(0, jobs.Count);
            js[i] = jobs[rid];
            ((JobWell)js[i]).notWaterPastRepaer = false;
            // Removing each pick from the list keeps choices distinct, and each picked entry is
            // cast to JobWell.
            jobs.Remove(jobs[rid]);
        }
        
        if (missionBlock != null)
        {
            missionBlock.jobs = js;
        }
	
	}
}
