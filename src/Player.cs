/*
 * Aims the arm at the held mouse or touch point unless it is over a UI button. On its own timer,
 * it raycasts along the last aim direction and deals 1 damage to the first enemy or bomb hit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Player : MonoBehaviour {
    private Vector3 crossHair;
    public Transform shootArm;
    private Vector2 _direction;
    public LayerMask enemyMask;

    private float timer;
    public float coolDown;
    public Transform shootPoint;
    // Use this for initialization
    void Start() {
    }

    // Update is called once per frame
    void Update() {
        if (Input.GetMouseButton(0) && !IsPointerOverUIObject()) {
            crossHair = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            crossHair = new Vector3(crossHair.x, crossHair.y, 0);
            _direction = crossHair - shootArm.position;
            // Gives the aim angle in degrees: a direction of (1, 1) gives 45, and (-1, 0) gives
            // 180.
            float alpha = Mathf.Atan2(_direction.y, _direction.x) * 180 / Mathf.PI;

            RotateArm(alpha);
        }

        timer += Time.deltaTime;
        // Shots fire every coolDown seconds whether or not the button is held, along the last
        // stored direction.
        if (timer >= coolDown) {
            timer = 0;
            KillEnemy(_direction);
        }
    }

    private bool IsPointerOverUIObject() {
        bool _isOverButton = false;

        PointerEventData eventData = new PointerEventData(EventSystem.current);

            eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            List<RaycastResult> results = new List<RaycastResult>();
            EventSystem.current.RaycastAll(eventData, results);
            // look for a button among the hit UI objects
        
        foreach (RaycastResult res in results) {
            // Only hits with a Button component count, so pressing other UI elements still aims.
            if (res.gameObject.GetComponent<UnityEngine.UI.Button>() != null) {
                _isOverButton = true;
            }
        }

        return _isOverButton;
    }

    public void RotateArm(float alpha) {
        shootArm.transform.rotation = Quaternion.AngleAxis(alpha, Vector3.forward);
    }

    void KillEnemy(Vector2 _dir) {
        RaycastHit2D hit = Physics2D.Raycast(shootPoint.position, _dir, 20, enemyMask);

        if (hit) {
            // The ray reaches 20 units and only tests enemyMask layers. A hit with the Enemy or
            // Bomb tag must carry EnemyDamage.
            if (hit.collider.tag == "Enemy" || hit.collider.tag == "Bomb") {
                hit.collider.GetComponent<EnemyDamage>().TakeDamage(1);
            }
        }
    }
}
