/*
 * Declares the Cargo value type with one parameterless instance method, AddToWarehouse.
 */
using UnityEngine;

public struct Cargo
{
    public void AddToWarehouse()
    {
    }
}
