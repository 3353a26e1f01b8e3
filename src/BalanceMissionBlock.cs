/*
 * Inspector data for one mission step: a text ID, the jobs involved, display flags and an optional
 * goods target.
 */
using UnityEngine;

public class BalanceMissionBlock : MonoBehaviour
{
    public bool activate;
    public string textID;

    public Job[] jobs;

    public bool showLeft;
    public bool showStadiaOrderInJob;

    public bool activateGoods;
    public Goods goods;
    public int goodsCount;
    public bool notShowPointers;
    public int goodsSend;
}
