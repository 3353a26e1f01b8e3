/*
 * Rent train timing values that ControllerRent reads to schedule departures.
 */
using UnityEngine;

public class BalanceGame : MonoBehaviour
{
    public float _rentTimeLine;
    public float _rentMinRndTimeToMove, _rentMaxRndTimeToMove;

    public float _timerToShowBizonFrom, _timerToShowBizonTo;
}
