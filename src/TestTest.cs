/*
 * Each frame, pressing A, S, D, F or G adds one Cash, Sans, Stone, Water or Wood to Bank.IncGoods.
 */
using UnityEngine;

public class TestTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyDown fires only on the press frame, so holding a key adds one unit, not one per
		// frame.
		if (Input.GetKeyDown(KeyCode.A)) {
			Bank.IncGoods(Goods.Cash, 1);
		}
		
		if (Input.GetKeyDown(KeyCode.S)) {
			Bank.IncGoods(Goods.Sans, 1);
		}
		
		if (Input.GetKeyDown(KeyCode.D)) {
			Bank.IncGoods(Goods.Stone, 1);
		}
		
		if (Input.GetKeyDown(KeyCode.F)) {
			Bank.IncGoods(Goods.Water, 1);
		}

		if (Input.GetKeyDown(KeyCode.G)) {
			Bank.IncGoods(Goods.Wood, 1);
		}
	}
}
