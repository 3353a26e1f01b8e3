/*
 * Base for units that walk a NavMesh path: MoveTo computes a path, then FixedUpdate walks its
 * corners one by one, turning toward each and moving forward at speed. Subclasses react through
 * MoveStart, MoveFinished and NoPath. Separate path objects keep distance and reachability queries
 * from overwriting the path being walked; Start creates them, so queries need Start to have run.
 */
using UnityEngine;

public class MoveUnit : MonoBehaviour
{
    const float SPEED_ROTATE = 10f;
    const float PATH_DISTANCE = 0.1f;
    UnityEngine.AI.NavMeshPath path , pathTest,pathIs;

    bool moving;
    int movePoint;
    float moveDist;

    protected Transform _transform;
    public float speed = 1.9f;

    protected virtual void Awake()
    {
        _transform = transform;
    }
    protected virtual void Start()
    {
        path = new UnityEngine.AI.NavMeshPath();
        pathTest = new UnityEngine.AI.NavMeshPath();
        pathIs = new UnityEngine.AI.NavMeshPath();
    }

    protected virtual void FixedUpdate()
    {
        if (moving)
        {
            float dist = Vector3.Distance(_transform.localPosition, path.corners[movePoint]);

            float angleAgents = Mathf.Atan2(path.corners[movePoint].x - _transform.position.x, path.corners[movePoint].z - _transform.position.z) * Mathf.Rad2Deg;
            _transform.Translate(0, 0, speed * Time.fixedDeltaTime);
            _transform.localEulerAngles = new Vector3(0, Mathf.LerpAngle(_transform.localEulerAngles.y, angleAgents, SPEED_ROTATE * Time.fixedDeltaTime), 0);

            float dist2 = Vector3.Distance(_transform.localPosition, path.corners[movePoint]);

            // moveDist is a countdown of the distance left to the corner; each tick subtracts the
            // change in distance, taken as positive.
            float moveStep = dist - dist2;
            if (moveStep < 0) moveStep *= -1;
            moveDist -= moveStep;

            // Either closeness or the used-up countdown ends the leg, so a unit that overshoots a
            // corner still advances; e.g. 1.0 to go at steps of 0.1 ends after nine ticks.
            if (Vector3.Distance(_transform.localPosition, path.corners[movePoint]) <= PATH_DISTANCE || moveDist <= PATH_DISTANCE)
            {
                movePoint++;
                if (movePoint >= path.corners.Length)
                {
                    // moving is cleared before MoveFinished, so an override may call MoveTo; the
                    // check below only recomputes moveDist while a valid corner remains.
                    moving = false;
                    MoveFinished();
                }
                if (moving)
                    moveDist = Vector3.Distance(_transform.localPosition, path.corners[movePoint]);
            }
        }
    }

    public virtual bool MoveTo(Vector3 v3)
    {
        // Area mask 1 allows only NavMesh area 0.
        bool find = UnityEngine.AI.NavMesh.CalculatePath(_transform.position, v3, 1, path);
        // A partial path whose end misses the target by more than PATH_DISTANCE counts as no path.
        if (find && (Vector3.Distance(v3, path.corners[path.corners.Length - 1]) > PATH_DISTANCE))
            find = false;
        if (find)
        {
            MoveStart();
            moving = true;
            // Corner 0 is the start position, so walking begins at corner 1 with the unit turned
            // straight toward it.
            movePoint = 1;

            float angleAgents = Mathf.Atan2(path.corners[movePoint].x - _transform.position.x, path.corners[movePoint].z - _transform.position.z) * Mathf.Rad2Deg;
            _transform.localEulerAngles = new Vector3(0, angleAgents, 0);
            moveDist = Vector3.Distance(_transform.localPosition, path.corners[movePoint]);
        } 
        else
        {
            NoPath();
        }
        return find;
    }

    public float GetDistanceTo(Vector3 v3)
    {
        // Sums the lengths between corners, e.g. corners at 0, 3 and 7 along one line give 7; an
        // unreachable target also gives 0.
        float dist = 0;
        bool find = UnityEngine.AI.NavMesh.CalculatePath(_transform.position, v3, 1, pathTest);
        if (find && (Vector3.Distance(v3, pathTest.corners[pathTest.corners.Length - 1]) > PATH_DISTANCE))
            find = false;
        if (find)
        {
            for (int i = 1; i < pathTest.corners.Length; i++)
                dist += Vector3.Distance(pathTest.corners[i - 1], pathTest.corners[i]);
        }
        return dist;
    }

    protected virtual void MoveFinished() { }
    protected virtual void MoveStart() { }

    protected virtual void NoPath() { }
    protected bool IsMoving { get { return moving; } }
    
    public bool IsPathToV3(Vector3 v3)
    {
        bool find = UnityEngine.AI.NavMesh.CalculatePath(_transform.position, v3, 1, pathIs);
        if (find && (Vector3.Distance(v3, pathIs.corners[pathIs.corners.Length - 1]) > PATH_DISTANCE))
            find = false;
        return find;
    }
}
