/*
 * Fills the sky with cloud prefabs. Start spreads an initial row 1.5 to 2 units apart from x =
 * -10.5 up to 27, and Update adds one more cloud every 18 to 20 seconds.
 */
using UnityEngine;

public class SLCloudsGenerator : MonoBehaviour {
	private float timerPauseToGen;
	public GameObject[] listClouds;

	// Use this for initialization
	void Start () {
		for (float i = -10.5f; i < 27; i += Random.Range(1.5f, 2f)) {
			Transform tr = Instantiate(listClouds[Random.Range(0, listClouds.Length)]).gameObject.transform;
			tr.SetParent( transform, false );
			tr.localPosition = new Vector3(i, tr.localPosition.y, tr.localPosition.z);
			// Integer Random.Range excludes the upper bound, so this is a coin flip that mirrors
			// the cloud about Y.
			if (Random.Range(0, 2) == 1) {
				tr.Rotate(0, 180, 0);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The timer starts at zero, so the first extra cloud spawns on the first frame.
		timerPauseToGen -= Time.deltaTime;
		if (timerPauseToGen <= 0) {
			Transform tr = Instantiate(listClouds[Random.Range(0, listClouds.Length)]).gameObject.transform;
			tr.SetParent( transform, false );
			timerPauseToGen = Random.Range(18f, 20f);
			if (Random.Range(0, 2) == 1) {
				tr.Rotate(0, 180, 0);
			}
		}
	}
}
