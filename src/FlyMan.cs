/*
 * Moves a flying enemy along a jittered route from the children of FlyPath, waiting sleepCoolDown
 * seconds at each point and looping. Independently of movement, it runs an attack cycle. After
 * attackCoolDown seconds of calm, it plays the Shoot animation for attackRange seconds and damages
 * the tagged player every shootRange seconds. The cycle then resets.
 */
using UnityEngine;

public class FlyMan : MonoBehaviour {

    public Transform[] path;
    public Vector3[] customPath;
    
    [HideInInspector]
    public int currentPoint;

    public float speed = 0.1f;
    public float reachDist;

    [HideInInspector]
    public float sleepCoolDown = 2f;
    private float sleepTimer;

    [HideInInspector]
    public float attackCoolDown = 3f;
    private float attackTimer;

    [HideInInspector]
    public float attackRange = 1.5f;
    private float attackRangeTimer;

    [HideInInspector]
    public float shootRange = 0.25f;
    private float shootTimer;

    private Animator _animator;

    // Use this for initialization
    void Start() {
        GetPath();
        _animator = GetComponent<Animator>();

        // Starting the wait full makes the first waypoint pause too.
        sleepTimer = sleepCoolDown;
        attackTimer = 0;
        attackRangeTimer = attackRange;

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

        //3秒钟发动一次
        if (attackRangeTimer == attackRange) {
            attackTimer += Time.deltaTime;
        }

        if (attackTimer >= attackCoolDown) {
            //攻击 射击
            if (attackRangeTimer > 0) {
                _animator.SetBool("Shoot", true);
                attackRangeTimer -= Time.deltaTime;
                shootTimer += Time.deltaTime;

                // With the defaults, 1.5 s of burst at one hit per 0.25 s gives about six points
                // of damage. The player is looked up by tag each time, so nothing is hit once it
                // is gone.
                if (shootTimer >= shootRange) {
                    shootTimer = 0;

                    if (GameObject.FindGameObjectWithTag("Player")) {
                        GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerDamage>().TakeDamage(1);
                    }
                }
            }
            else {
                _animator.SetBool("Shoot", false);
                attackRangeTimer = attackRange;
                attackTimer = 0;
            }
        }
    }

    void RandomizePath() {
        // randomiz the path
        for (int i = 0; i < path.Length; i++) {
            // x is jittered by up to 2 units either way, y is kept and z is set to 0.
            customPath[i] = new Vector3(path[i].position.x + Random.Range(-2f, 2f), path[i].position.y, 0);
        }
    }

    void GetPath() {
        // set the path
        Transform pathGroup = GameObject.Find("FlyPath").transform;
        path = new Transform[pathGroup.childCount];

        for (int i = 0; i < pathGroup.childCount; i++) {
            path[i] = pathGroup.GetChild(i);
        }
    }
}
