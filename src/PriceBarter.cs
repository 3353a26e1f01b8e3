/*
 * Price holds a cost as parallel arrays, with payGoods[i] paired with payCount[i], and applies it
 * to Bank as a credit or a debit. Every Bank change also refreshes GUIBank and CloudPanel.
 * PriceBarter adds a second list, which BarterInc credits.
 */
using UnityEngine;

public class Price : MonoBehaviour 
{
    public Goods[] payGoods;
    public int[] payCount;

    public void PayInc()
    {
        Inc(payGoods, payCount);
    }
    public void PayIncNoFX()
    {
        IncNoFX(payGoods, payCount);
    }

    public void PayDec()
    {
        Dec(payGoods, payCount);
    }

    public bool IsPrice()
    {
        for (int i = 0; i < payGoods.Length; i++) 
        {
            // Returns false at the first good below its count; an empty price returns true.
            if (!Bank.IsGoods(payGoods[i], payCount[i])) return false;
        }
        return true;
    }

    protected void Inc(Goods[] goods, int[] count)
    {
        for (int i = 0; i < goods.Length; i++)
        {
            Bank.IncGoods(goods[i], count[i]);
            if (goods[i] == Goods.Cash)
            {
                // The cash sound plays once for each Cash entry in the array.
                Sound.Play(SoundBase.Cash);
            }
        }
    }

    protected void IncNoFX(Goods[] goods, int[] count)
    {
        for (int i = 0; i < goods.Length; i++)
        {
            Bank.IncGoods(goods[i], count[i]);
        }
    }

    protected void Dec(Goods[] goods, int[] count)
    {
        for (int i = 0; i < goods.Length; i++)
        {
            Bank.DecGoods(goods[i], count[i]);
        }
    }

}

public class PriceBarter : Price
{
    public Goods[] barterGoods;
    public int[] barterCount;

    public void BarterInc()
    {
        Inc(barterGoods, barterCount);
    }
}
