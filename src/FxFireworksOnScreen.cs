/*
 * Keeps spawning fireworks with a boom sound at random points in a 12 by 10 area at height 3,
 * every 0.5 to 1.2 seconds, starting on the first frame.
 */
using UnityEngine;

public class FxFireworksOnScreen : MonoBehaviour 
{
    public GameObject prefFireworks;

    public AudioClip[] clipBoom;

    private float timer;

    void Update()
    {
        if ((timer -= Time.deltaTime) <= 0.0f)
        {
            Add(GetRnd());

            timer = Random.Range(0.5f, 1.2f);
        }
    }

    private Vector3 GetRnd()
    {
        return new Vector3(Random.Range(-6.0f, 6.0f), 3.0f, Random.Range(-5.0f, 5.0f));
    }

    private void Add(Vector3 pos)
    {
        Sound.Play(clipBoom);
        Instantiate(prefFireworks, pos, default(Quaternion));
    }
}
