/*
 * Keeps a lazily created count per Goods in one dictionary, reached only through static methods.
 * Increments and decrements write the new total to GUIBank and then signal CloudPanel, so both
 * must exist before any change. Lookups that miss store a zero entry first, so every good ever
 * asked about appears in GetList. GetNoGoodsList turns a list of requirements into the amounts
 * still missing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Bank : MonoBehaviour
{
    /// <summary>
    /// Cleared in OnDestroy, so the next access after destruction builds a fresh Bank with an empty
    /// dictionary.
    /// </summary>
    private static Bank _instance;
    private Dictionary<Goods, int> listGoods = new Dictionary<Goods, int>();

    void OnDestroy()
    {
        _instance = null;
    }

    private static Bank Instance
    {
        get
        {
            if (_instance == null)
            {
                // Created on first use, so no Bank needs to be placed in the scene.
                _instance = new GameObject("Bank").AddComponent<Bank>();
            }
            return _instance;
        }
    }

    public static void IncGoods(Goods g, int c)
    {
        if (Instance.listGoods.ContainsKey(g))
        {
            Instance.listGoods[g] += c;
        }
        else
        {
            Instance.listGoods.Add(g, c);
        }
        
        GUIBank.UpdateValue(g, Instance.listGoods[g]);
        CloudPanel.UpdateEvent();
    }

    public static void DecGoods(Goods g, int c)
    {
        if (Instance.listGoods.ContainsKey(g))
        {
            Instance.listGoods[g] -= c;
        }
        else
        {
            Instance.listGoods.Add(g, 0);
        }

        GUIBank.UpdateValue(g, Instance.listGoods[g]);
        CloudPanel.UpdateEvent();
    }

    public static int GetValue(Goods g)
    {
        if (!Instance.listGoods.ContainsKey(g))
        {
            Instance.listGoods.Add(g, 0);
        }
        
        return Instance.listGoods[g];
    }

    public static bool IsGoods(Goods g, int c)
    {
        if (!Instance.listGoods.ContainsKey(g))
        {
            Instance.listGoods.Add(g, 0);
        }

        return Instance.listGoods[g] >= c ? true : false;
    }

    /// <summary>
    /// Pairs g[i] with c[i] and returns false at the first good below its amount; empty arrays give
    /// true, and c must be at least as long as g.
    /// </summary>
    public static bool IsGoods(Goods[] g, int[] c)
    {
        for (int i = 0; i < g.Length; i++)
        {
            if (!Instance.listGoods.ContainsKey(g[i]))
            {
                Instance.listGoods.Add(g[i], 0);
            }

            if (Instance.listGoods[g[i]] < c[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Makes two passes over the same requirements: the first counts shortfalls to size the arrays,
    /// the second fills them with the missing amounts. For example, needs (A,5) and (B,10) with 2
    /// and 12 held give g=[A] and c=[3].
    /// </summary>
    public static void GetNoGoodsList(Goods[] nedGoods, int[] nedCount, out Goods[] g, out int[] c)
    {
        int size = 0;
        for (int i = 0; i < nedGoods.Length; i++)
        {
            if (!Instance.listGoods.ContainsKey(nedGoods[i]))
            {
                Instance.listGoods.Add(nedGoods[i], 0);
            }

            if (Instance.listGoods.ContainsKey(nedGoods[i]) &&
                Instance.listGoods[nedGoods[i]] < nedCount[i])
            {
                size++;
            }
        }

        g = new Goods[size];
        c = new int[size];
        int index = 0;
        for (int i = 0; i < nedGoods.Length; i++)
        {
            if (Instance.listGoods.ContainsKey(nedGoods[i]) &&
                Instance.listGoods[nedGoods[i]] < nedCount[i])
            {
                g[index] = nedGoods[i];
                c[index++] = nedCount[i] - Instance.listGoods[nedGoods[i]];
            }
        }
    }

    /// <summary>
    /// Returns the live dictionary, so callers see later changes and can alter the stored counts.
    /// </summary>
    public static System.Collections.Generic.Dictionary<Goods, int> GetList
    {
        get
        {
            return Instance.listGoods;
        }
    }
}
