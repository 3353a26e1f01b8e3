/*
 * Marks a round zone of radius radios around this object; Worker gathers the objects tagged
 * WorkerStopper once and slows inside active ones.
 */
using UnityEngine;

public class WorkerStopper : MonoBehaviour
{
    Transform _transform;
    public bool activate;
    public float radios = 1f;

    void Awake()
    {
        _transform = transform;
    }

    public Vector3 GetPosition { get { return _transform.position; } }

    public static WorkerStopper[] GetList()
    {
        GameObject[] gs = GameObject.FindGameObjectsWithTag("WorkerStopper");
        WorkerStopper[] stopers = new WorkerStopper[gs.Length];
        for (int i = 0; i < gs.Length; i++)
            stopers[i] = gs[i].GetComponent<WorkerStopper>();
        return stopers;
    }
}
