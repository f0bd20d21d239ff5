/*
 * Moves a truck along a route built from the children of the TruckPath object, each point's x
 * jittered by up to 2 units. It lingers at each point for sleepCoolDown seconds and loops back to
 * the first point after the last.
 */
using UnityEngine;

public class AITruck : MonoBehaviour {
    public Transform[] path;
    public Vector3[] customPath;

    [HideInInspector]
    public int currentPoint;

    public float speed = 0.1f;
    public float reachDist;

    [HideInInspector]
    public float sleepCoolDown = 2f;
    /// <summary>
    /// Start never sets this, so it begins at 0 and the truck leaves its first waypoint without
    /// pausing; later waypoints wait sleepCoolDown.
    /// </summary>
    private float sleepTimer;

    // Use this for initialization
    void Start() {
        GetPath();

        customPath = new Vector3[path.Length];
        RandomizePath();
    }

    // Update is called once per frame
    void Update() {
        float dist = Vector3.Distance(customPath[currentPoint], transform.position);
        transform.position = Vector3.MoveTowards(transform.position, customPath[currentPoint], Time.deltaTime * speed);

        if (dist <= reachDist) {
            if (sleepTimer > 0) {
                sleepTimer -= Time.deltaTime;
            }
            else {
                currentPoint++;
                sleepTimer = sleepCoolDown;
            }
        }

        if (currentPoint >= customPath.Length) {
            currentPoint = 0;
        }
    }

    void RandomizePath() {
        // randomiz the path
        for (int i = 0; i < path.Length; i++) {
            customPath[i] = new Vector3(path[i].position.x + Random.Range(-2f, 2f), path[i].position.y, 0);
        }
    }

    void GetPath() {
        // set the path
        Transform pathGroup = GameObject.Find("TruckPath").transform;
        path = new Transform[pathGroup.childCount];

        for (int i = 0; i < pathGroup.childCount; i++) {
            path[i] = pathGroup.GetChild(i);
        }
    }
}
