/*
 * Per-level settings reached through a static instance that is set in Awake and cleared in
 * OnDestroy, so other controllers can read it only while the level object lives. Start grants the
 * level's starting goods.
 */
using UnityEngine;

public class BalanceLevel : MonoBehaviour {
    public static BalanceLevel _this;

    public bool isTimer = true;
    public bool isRent;
		public int rentOfLevelOnRailroad1;
		public int rentOfLevelOnRailroad2;
    public float timer;

    public int officeMaxLevel = 1;
    public int MaxLevelSawmill = 1;
    public int MaxLevelQuarry = 1;

    public Goods[] startGoods;
    public int[]startCount;

    public int countMailBox;
    public float timerToShowMailBox;

    public bool SimaphoreRepair, isWorkerTrace;


    void Awake()
    {
        _this = this;
    }

    void OnDestroy()
    {
        _this = null;
    }

	void Start()
	{
        if (Profile.IsCheatcode())
        {
            Bank.IncGoods(Goods.Cash, 100);
            Bank.IncGoods(Goods.Wood, 100);
            Bank.IncGoods(Goods.Stone, 100);
            Bank.IncGoods(Goods.Sans, 100);
            Bank.IncGoods(Goods.Water, 100);
        }
        // startGoods and startCount pair by index, and the loop is bounded by startCount, so
        // startGoods must be at least as long.
        for (int i = 0; i < startCount.Length; i++)
        {
            Bank.IncGoods(startGoods[i], startCount[i]);
        }
    }

    public int GetRentOnLevel()
    {
        return GetRentOnLevel(1);
    }

    public int GetRentOnLevel(int path)
    {
        // Any path other than 1 gives the second railroad rent; e.g. path 2 and path 0 both return
        // rentOfLevelOnRailroad2.
        if (path == 1)
            return rentOfLevelOnRailroad1;
        else
            return rentOfLevelOnRailroad2;
    }
}
