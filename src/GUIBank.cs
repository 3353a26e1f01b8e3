/*
 * Forwards bank counts to on-screen elements through a static reference. Each Goods uses
 * listElements at its integer value minus one, so value 1 uses element 0. An update sets the
 * number and pulses; PlayFXNotGoods flashes red for each listed good.
 */
using UnityEngine;

public class GUIBank : MonoBehaviour
{
    public GUIElementBank[] listElements;

    private float lineX;

    private static GUIBank _this;

    void Awake()
    {
        _this = this;
    }

    void OnDestroy()
    {
        _this = null;
    }

    public static void UpdateValue(Goods goods, int num)
    {
        _this.SetValue(goods, num);
    }

    private void SetValue(Goods goods, int num)
    {
        listElements[(int)goods - 1].SetNumber(num);
        listElements[(int)goods - 1].PlayFX();
    }

    public static void PlayFXNotGoods(Goods[] goods)
    {
        foreach (Goods g in goods) 
        {
            _this.listElements[(int)g - 1].PlayRedFX();
        }
    }
}
