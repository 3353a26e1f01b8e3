using UnityEngine;

/// <summary>
/// Footprint that shrinks by half its size per second and is destroyed after 1 second.
/// </summary>
public class WorkerTrace : MonoBehaviour {
	
	Transform _transform;

	// Use this for initialization
	void Start () {
        _transform = transform;
        Destroy(gameObject, 1);
	}
	
	// Update is called once per frame
	void Update () {
        _transform.localScale -= (_transform.localScale / 2) * Time.deltaTime;
	}
}
