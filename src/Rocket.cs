/*
 * Moves along its local down axis and explodes on an Enemy-tagged collider or the ground. An enemy
 * it hits is destroyed along with the rocket.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {

    public float speed;
    public GameObject explosion;
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        transform.Translate(Vector3.down * speed * Time.deltaTime);
    }

    public void OnTriggerEnter2D(Collider2D col) {
        if (col.gameObject.tag == "Enemy") {
            // The enemy is destroyed directly rather than through EnemyDamage.Die, so
            // GameManager.killed does not count it.
            Destroy(col.gameObject);
            Instantiate(explosion, transform.position, transform.rotation);
            AudioManager.Instance.PlayExplosion1();
            Destroy(this.gameObject);
        }

        if (col.gameObject.tag == "Ground") {
            //产生爆炸
            Instantiate(explosion, transform.position, transform.rotation);
            AudioManager.Instance.PlayExplosion1();
            Destroy(this.gameObject);
        }
    }
}
