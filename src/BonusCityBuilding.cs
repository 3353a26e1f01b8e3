/*
 * At start, adds a capped number of building stages at random: each of the level picks, at most
 * 36, raises one stage of a random house, and a complete house passes the pick on to the next
 * house, wrapping to the first.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class BonusCityBuilding : MonoBehaviour
{
	public BonusBuild[] listHouses;
	private int countStadias;
	private int level = 20;
	
	private void Start ()
	{
		if(level > 36) level = 36;
		for(int i = 0; i < level; i++) {
			Add(Random.Range(0, listHouses.Length));
		}
	}
	
	
	private void Add(Int32 r)
	{
		if (!listHouses[r].IsComlite) {
			listHouses[r].StadiaUp();
		} else {
			r += 1;
			if (r >= listHouses.Length) r = 0;
			Add(r);
		}
	}
	
	// Update is called once per frame
	private void Update ()
	{
		
	}
	
	/// <summary>
	/// Adds each house's stage count onto countStadias without clearing it first.
	/// </summary>
	private void CalcStadias ()
	{
		foreach(BonusBuild h in listHouses) {
			countStadias += h.CountStadias;
		}
	}
}
