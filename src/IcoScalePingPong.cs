/*
 * Pulses an object's scale: each frame it eases toward sizeTo, and every timeToReset seconds it
 * snaps back to sizeFrom.
 */
using UnityEngine;

public class IcoScalePingPong : MonoBehaviour
{
    public Transform _trIco;
    public float sizeFrom = 0.3f;
    public float sizeTo = 0.5f;
    public float timeToReset = 2f;
    public float speed = 4f;
    public bool play;

    private float timer;

    void Update ()
    {
        if (play)
        {
            timer += Time.deltaTime;
            if (timer > timeToReset)
            {
                timer = 0;
                _trIco.localScale = new Vector3(sizeFrom, sizeFrom, sizeFrom);
            }
             // Closes speed * deltaTime of the remaining gap each frame. For example, 4 * 0.02
             // gives 8%, so growth slows near sizeTo.
             _trIco.localScale = Vector3.Lerp(_trIco.localScale, new Vector3(sizeTo, sizeTo, sizeTo), speed * Time.deltaTime);
        }
    }
}
