/*
 * Plays a launch sound on start, then fires a burst with a boom clip each time the countdown runs
 * out, and destroys itself once the burst count is reached.
 */
using UnityEngine;

public class FxFireworks : MonoBehaviour
{
    /// <summary>
    /// Plays COUNT_FIREWORKS bursts TIMER_TO_NEXT apart, then destroys itself.
    /// </summary>
    private const float TIMER_TO_NEXT = 0.3f;
    private const int COUNT_FIREWORKS = 3;
    public GameObject prefFireworks;

    public AudioClip clipStart;
    public AudioClip[] clipBoom;

    private float timer;
    private int count = 0;

    private Transform _transform;

    void Start()
    {
        _transform = transform;
        Sound.Play(clipStart);
    }

	void Update ()
    {
        // timer starts at 0, so the first burst fires on the first frame; three bursts 0.3 s apart
        // end the object after about 0.6 s.
        if ((timer -= Time.deltaTime) <= 0.0f)
        {
            Add(GetRnd());

            timer = TIMER_TO_NEXT;
            if ((count += 1) >= COUNT_FIREWORKS)
                Destroy(gameObject);
        }
	}

    private Vector3 GetRnd()
    {
        float up = 3.0f;
        Vector3 v = _transform.position + Random.insideUnitSphere;
        // Height is fixed at 3 and depth is pulled back by 3, so (1, 0.2, -0.5) becomes (1, 3,
        // -3.5).
        return new Vector3(v.x, up, v.z - up);
    }

    private void Add(Vector3 pos)
    {
        Sound.Play(clipBoom);
        Instantiate(prefFireworks, pos, default(Quaternion));
    }
}
