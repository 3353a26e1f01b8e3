/*
 * Moves the object along its own x axis at 0.2 units per second after a random 5 to 15 second
 * pause. Once local x drops below -1.5, it resets to the start position with a new pause.
 */
using UnityEngine;

public class SceneMenuTrain : MonoBehaviour
{
    float pause;
    Vector3 startPos;

    void Start()
    {
        startPos = transform.localPosition;

        ResetTrain();
    }

    void Update()
    {
        if (pause <= 0)
        {
            transform.Translate(-Time.deltaTime / 5, 0, 0);

            // The check uses local x while Translate moves in the object's own space.
            if (transform.localPosition.x < -1.5f)
                ResetTrain();
        }
        else
            pause -= Time.deltaTime;
    }

    void ResetTrain()
    {
        pause = Random.Range(5f, 15f);
        transform.localPosition = startPos;
    }
}
