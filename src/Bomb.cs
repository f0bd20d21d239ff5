/*
 * A physics-driven bomb that drifts left. Hitting the player deals 10 damage and destroys it;
 * hitting a Ray-tagged collider destroys it without damage.
 */
using UnityEngine;

public class Bomb : MonoBehaviour {

    public float _speed;
    public GameObject explosion;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // The force scales with deltaTime and is added every frame, so leftward velocity keeps
        // building on the Rigidbody2D.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(-_speed * Time.deltaTime, 0));
    }

    public void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Player") {
            Instantiate(explosion, transform.position, transform.rotation);
            col.gameObject.GetComponent<PlayerDamage>().TakeDamage(10);
            AudioManager.Instance.PlayExplosion1();
            Destroy(this.gameObject);
        }

        if (col.gameObject.tag == "Ray") {
            Instantiate(explosion, transform.position, transform.rotation);
            AudioManager.Instance.PlayExplosion1();
            Destroy(this.gameObject);
        }
    }
}
