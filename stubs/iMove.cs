// Small replacement for the waypoint mover kit: iMove and hoMove carry their object from waypoint to
// waypoint of a PathManager at a speed on scaled time; currentPoint is the waypoint last reached.
using UnityEngine;

public class PathManager : MonoBehaviour
{
    public Transform[] waypoints;
}

public class iMove : MonoBehaviour
{
    public PathManager pathContainer;
    public float speed = 5;
    public bool onStart;
    public int currentPoint;
    bool moving;

    void Start()
    {
        if (onStart) StartMove();
    }

    public void StartMove()
    {
        if (pathContainer == null) return;
        transform.position = pathContainer.waypoints[0].position;
        currentPoint = 0;
        moving = true;
    }

    public void Stop()
    {
        moving = false;
    }

    void Update()
    {
        if (!moving || pathContainer == null || currentPoint >= pathContainer.waypoints.Length - 1) return;
        Vector3 next = pathContainer.waypoints[currentPoint + 1].position;
        transform.LookAt(next);
        transform.position = Vector3.MoveTowards(transform.position, next, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, next) == 0) currentPoint++;
    }
}

public class hoMove : iMove
{
}
