/*
 * Eases its object each frame toward (toX, 0, toZ), covering deltaTime/slow of the remaining
 * distance.
 */
using UnityEngine;

public class SH3MoveCamera : MonoBehaviour
{
    public float toZ;
    public float toX = 1;
    public float slow = 5;

	void Update ()
    {
        transform.position = Vector3.Lerp(transform.position, new Vector3(toX, 0, toZ), Time.deltaTime / slow);
	}
}
