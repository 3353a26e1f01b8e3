/*
 * Moves the object along the points of a PointsCollection at 0.5 units per second, steering its
 * yaw toward the next point and stopping after the last one.
 */
using UnityEngine;

public class MoveOnPointsCollection : MonoBehaviour
{
    public PointsCollection points;
    int pointID;

    Transform _transform;

    void Awake()
    {
        _transform = transform;
    }

    // Use this for initialization
    void Start()
    {
        // Starts on point 0 facing point 1, so the collection needs at least two points.
        _transform.position = points.vectors[pointID++];
        float angle = Mathf.Atan2(points.vectors[pointID].x - _transform.position.x, points.vectors[pointID].z - _transform.position.z) * Mathf.Rad2Deg;
        _transform.localEulerAngles = new Vector3(0, angle, 0);
    }

    void Update()
    {
        if (pointID >= points.vectors.Length) return;
        // Atan2(dx, dz) gives the yaw around Y measured from +Z; e.g. a point straight along +X
        // gives 90 degrees.
        float angle = Mathf.Atan2(points.vectors[pointID].x - _transform.position.x, points.vectors[pointID].z - _transform.position.z) * Mathf.Rad2Deg;
        // LerpAngle turns only part of the way each frame, so the object follows a curve while it
        // keeps moving forward.
        _transform.localEulerAngles = new Vector3(0, Mathf.LerpAngle(_transform.localEulerAngles.y, angle, 2f * Time.deltaTime), 0);

        transform.Translate(0, 0, 0.5f * Time.deltaTime);
        // Reaching the last point raises pointID to the array length, which stops Update above.
        if (Vector3.Distance(_transform.position, points.vectors[pointID]) < 0.05f)
        {
            pointID++;
        }
    }
}
