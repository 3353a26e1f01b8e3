/*
 * Eases its uniform scale toward to, closing deltaTime/slow of the remaining gap each frame.
 */
using UnityEngine;

public class SHScaleScene : MonoBehaviour
{
    public float to = 1;
    public float slow = 5;

    void Update ()
    {
        transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(to, to, to), Time.deltaTime / slow);
	}
}
