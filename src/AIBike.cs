/*
 * Moves an enemy bike along a jittered route built from the children of the scene object named
 * BikePath, pausing at each point. It fires timed bursts that damage the object tagged Player, and
 * after a fixed time it leaves the route to race left. Start must fill path and customPath before
 * Update indexes them. Each frame, Update runs three clocks: the waypoint pause, the attack cycle
 * and the retreat timer.
 */
using UnityEngine;

public class AIBike : MonoBehaviour {
    public Transform[] path;
    public Vector3[] customPath;

    [HideInInspector]
    public int currentPoint;

    public float speed = 0.1f;
    public float reachDist;

    [HideInInspector]
    public float sleepCoolDown = 2f;
    /// <summary>
    /// Counts down the wait at the current waypoint. Start sets it to sleepCoolDown, so the first
    /// waypoint also waits two seconds by default.
    /// </summary>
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

    [HideInInspector]
    public float goBackCoolDown = 10f;
    private float goBackTimer;

    public GameObject _bullet;
    private Animator _animator;

    private bool goBacking;

    // Use this for initialization
    void Start() {
        GetPath();
        _animator = GetComponent<Animator>();

        sleepTimer = sleepCoolDown;
        attackTimer = 0;
        goBackTimer = 0;
        goBacking = false;
        attackRangeTimer = attackRange;

        customPath = new Vector3[path.Length];
        RandomizePath();
    }

    // Update is called once per frame
    void Update() {
        if (!goBacking) {
            float dist = Vector3.Distance(customPath[currentPoint], transform.position);
            transform.position = Vector3.MoveTowards(transform.position, customPath[currentPoint], Time.deltaTime * speed);

            // The distance is measured before this frame's move. The pause only ticks while the
            // bike is within reachDist; when it runs out, the next point is chosen and the pause
            // is refilled.
            if (dist <= reachDist) {
                if (sleepTimer > 0) {
                    sleepTimer -= Time.deltaTime;
                }
                else {

                    currentPoint++;
                    sleepTimer = sleepCoolDown;
                }

            }

            // Wraps so the route loops: with four waypoints, leaving index 3 sends the bike back
            // to index 0.
            if (currentPoint >= customPath.Length) {
                currentPoint = 0;
            }

            //3秒钟发动一次
            if (attackRangeTimer == attackRange) {
                attackTimer += Time.deltaTime;
            }

            // With the defaults, a burst starts after 3 s and lasts 1.5 s, dealing 1 damage every
            // 0.25 s (about six hits). Then attackRangeTimer returns to attackRange, which lets
            // attackTimer count again.
            if (attackTimer >= attackCoolDown) {
                //攻击 射击
                if (attackRangeTimer > 0) {
                    _animator.SetBool("Shoot", true);
                    attackRangeTimer -= Time.deltaTime;
                    shootTimer += Time.deltaTime;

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
        else {
            // Retreat mode heads for a point 15 units left of the current position every frame, so
            // the bike keeps moving left at five times its normal speed.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x - 15, transform.position.y, transform.position.z), Time.deltaTime * speed * 5f);
            _animator.SetBool("Attack", true);
        }

        // goBacking is never cleared in the shown code, so after goBackCoolDown seconds (10 by
        // default) the bike retreats for good.
        goBackTimer += Time.deltaTime;
        if (goBackTimer >= goBackCoolDown) {
            goBackTimer = 0;
            goBacking = true;
        }
    }

    void OnDrawGizmos() {

        if (path.Length > 0) {
            for (int i = 0; i < path.Length; i++) {

                if (path[i] != null) {
                    Gizmos.DrawSphere(path[i].position, reachDist);
                }
            }
        }

    }

    void SpawnBullet() {
        Instantiate(_bullet, transform.position, transform.rotation);
    }

    void RandomizePath() {
        // randomiz the path
        for (int i = 0; i < path.Length; i++) {
            // Shifts each waypoint's x by up to 2 units either way, keeps y, and sets z to 0.
            customPath[i] = new Vector3(path[i].position.x + Random.Range(-2f, 2f), path[i].position.y, 0);
        }
    }

    void GetPath() {
        // set the path
        Transform pathGroup = GameObject.Find("BikePath").transform;
        path = new Transform[pathGroup.childCount];

        for (int i = 0; i < pathGroup.childCount; i++) {
            path[i] = pathGroup.GetChild(i);
        }
    }

    public void OnTriggerEnter2D(Collider2D col) {
        // Touching the player kills the bike through EnemyDamage.Die, which includes its explosion
        // and the kill count.
        if (col.gameObject.tag == "Player") {
            GetComponent<EnemyDamage>().Die();
        }
    }
}
