/*
 * Spawns ten clouds at start, then one more every half second. Each cloud is offset randomly up to
 * 3 units left or right of the prefab position.
 */
using UnityEngine;

public class SceneMenuCloudCreator : MonoBehaviour
{
    const float MAX_TIMER_TO_CREATE = 0.5f;
    public GameObject prefCloud;
    float timerToCreate;

    void Start()
    {
        for (int i = 0; i < 10; i++)
        {
            Create();
        }
    }

    void Update()
    {
        if ((timerToCreate += Time.deltaTime) > MAX_TIMER_TO_CREATE)
        {
            // The timer resets to zero, so any overshoot is dropped.
            timerToCreate = 0;

            Create();
        }
    }

    void Create()
    {
        Transform tr = Instantiate(prefCloud).transform;
        tr.position += new Vector3(Random.Range(-3f, 3f), 0, 0);
    }
}
