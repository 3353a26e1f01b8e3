/*
 * Job with no behaviour beyond the base Job.
 */
using UnityEngine;

public class JobBarrier : Job {

}
