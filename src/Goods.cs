using UnityEngine;

/// <summary>
/// Numbering starts at 1 because the bank UI indexes its elements by value minus 1.
/// </summary>
public enum Goods
{
    Stone = 1,
    Sand,
    Wood,
    Thread,

    Dynamite,
    Nachos,

    Mustache,
    Can,
    Oilcan,

    Cash
}

public struct Cargo
{
    public void AddToWarehouse()
    {
    }
}
