/*
 * Holds the mission blocks set up for a level in the inspector.
 */
using UnityEngine;

public class BalanceMission : MonoBehaviour
{
    public BalanceMissionBlock[] block;
}
