/*
 * Lazily creates a single Statistic object on the first Instance access and keeps a public mission
 * counter, countMission, starting at zero.
 */
using UnityEngine;

public class Statistic : MonoBehaviour
{
    private static Statistic _instance;

    public int countMission = 0;

    public static Statistic Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("Statistic").AddComponent<Statistic>();
            }
            return _instance;
        }
    }
}
