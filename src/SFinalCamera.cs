using UnityEngine;

public class SFinalCamera : MonoBehaviour {
	public Transform toMove;
	private float moveCamX;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Follows the target with the same 1.83 offset as the level map, clamped to 0 through
		// 33.3.
		float tX = toMove.localPosition.x;
		tX += 1.83f;
		if (tX < 0){tX = 0;}
		if (tX > 33.3f){tX = 33.3f;}
		moveCamX = tX;
		
		transform.position = new Vector3(
			Mathf.Lerp(transform.position.x, moveCamX, 3 * Time.deltaTime),
		    transform.localPosition.y,
		    transform.localPosition.z
			);
	}
}
