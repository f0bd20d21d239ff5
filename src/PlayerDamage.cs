/*
 * Tracks player health. Hits flash the sprites red, and reaching zero goes to Die. Die either
 * pauses the game and opens the relive panel, or calls reallDie. reallDie deactivates the object,
 * which is how GameManager detects game over.
 */
using UnityEngine;

public class PlayerDamage : MonoBehaviour {

    public int maxLife;
    public int currentLife;

    public GameObject explosion1;
    public Transform explosionPos;
    public bool isDie;
    // Use this for initialization
    void Start() {
        currentLife = maxLife;
        isDie = false;
    }

    // Update is called once per frame
    void Update() {

    }

    public void TakeDamage(int _damage) {
        // A hit larger than the remaining life sets it to 0 without flashing. For example, 5 life
        // and a bomb's 10 damage gives 0 and then Die.
        if (currentLife - _damage >= 0) {
            currentLife -= _damage;
            Blink();
        }
        else {
            currentLife = 0;
        }

        if (currentLife == 0) {
            Die();
        }
    }

    public void Die() {
        // The relive offer needs reliveCount above zero and ad flag 5. It stops time and hands
        // this component to UIManager so the panel can act on it.
        if (SDK.Instance.reliveCount > 0) {
            //拉广告
            if (SDK.Instance.GetAdFlag(5)) {
                Time.timeScale = 0;
                UIManager.Instance.playeController = this;
                UIManager.Instance.relivePanel.SetActive(true);
            } else {
                reallDie();
            }
        }
        else
        {
            reallDie();
        }
    }

    public void reallDie() {
        currentLife = 0;
        Instantiate(explosion1, explosionPos.position, transform.rotation);
        isDie = true;
        AudioManager.Instance.PlayExplosion1();
        // Deactivating rather than destroying lets FindGameObjectWithTag stop finding the player.
        gameObject.SetActive(false);
    }

    // Flickering Coroutine Method
    private void Blink() {
        foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>()) {
            StartCoroutine(MMImage.Flicker(sprite, Color.red, 0.1f, 0.25f));
        }
    }
}
