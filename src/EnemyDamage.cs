using UnityEngine;

public class EnemyDamage : MonoBehaviour {

    public int maxLife;
    private int currentLife;

    public GameObject explosion1;
    public GameObject bikeBroken;
    public Transform explosionPos;

    public bool genDeathEffect;
    public bool isAirEnemy;
    // Use this for initialization
    void Start() {
        currentLife = maxLife;
    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Life only drops while positive, and Die runs once it is zero or below.
    /// </summary>
    public void TakeDamage(int _damage) {
        if (currentLife > 0) {
            currentLife -= _damage;
            Blink();
        }

        if (currentLife <= 0) {
            Die();
        }
    }

    /// <summary>
    /// Also called directly when a bike touches the player. It zeroes life, plays the air or ground
    /// explosion, counts the kill in GameManager.killed, then destroys the object.
    /// </summary>
    public void Die() {
        currentLife = 0;
        Instantiate(explosion1, explosionPos.position, transform.rotation);
        if (isAirEnemy)
            AudioManager.Instance.PlayExplosion2();
        else
            AudioManager.Instance.PlayExplosion1();
        if (genDeathEffect)
            Instantiate(bikeBroken, explosionPos.position, transform.rotation);
        GameManager.killed++;
        Destroy(this.gameObject);
    }

    // Flickering Coroutine Method
    private void Blink() {
        // Every child sprite flashes red in 0.05 s steps for 0.1 s.
        foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>()) {
            StartCoroutine(MMImage.Flicker(sprite, Color.red, 0.05f, 0.1f));
        }
    }
}
