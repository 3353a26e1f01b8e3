/*
 * At start, sets the speed of its Take 001 animation state to five times normal.
 */
using UnityEngine;

public class SHTrain : MonoBehaviour
{
	void Start ()
    {
        GetComponent<Animation>()["Take 001"].speed = 5;
    }
}
