using UnityEngine;

public class SLCloud : MonoBehaviour {
	private float speed;

	// Use this for initialization
	void Start () {
		// Random drift of 0.02 to 0.05 units per second so clouds separate over time.
		speed = Random.Range(0.02f, 0.05f);
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.localPosition = new Vector3(transform.localPosition.x + speed * Time.deltaTime, transform.localPosition.y, transform.localPosition.z);
	
		// Checked in world space, matching the far edge the generator fills up to.
		if (transform.position.x > 27) {
			Destroy(gameObject);
		}
	}
}
