/*
 * Runs a play session. It resets the shared static counters, spawns enemies on fixed repeating
 * timers, and advances distance and level from speed. It also shows extra cars chosen in the
 * garage and calls the UI game-over once the Player-tagged object is gone. SpawnRocket fires one
 * rocket from every launch point once the UI's reload value reaches 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour {
    public Transform bikePos;
    public Transform truckPos;
    public Transform flyManPos;

    public GameObject bikeObj;
    public GameObject truckObj;
    public GameObject flyManObj;

    public List<Transform> rocketPos;
    public GameObject rocketObj;
   
    public GameObject car1;
    public GameObject car2;
    public GameObject car3;

    public static int level;
    public static int killed;
    public static float distance;

    public float speed;
    private float timer;

    private bool isGameOver;
    public static GameManager instance;
    void Start() {
        level = 0;
        killed = 0;
        distance = 0;
        isGameOver = false;

        // The first spawns come at 2, 3 and 3 seconds, then repeat every 6, 13 and 2 seconds for
        // bike, truck and fly man.
        InvokeRepeating("GenBike", 2, 6);
        InvokeRepeating("GenTruck", 3, 13);
        InvokeRepeating("GenFlyMan", 3, 2);

        //汽车显示
        if (PlayerPrefs.GetInt("Car1") == 2) {
            car2.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Car2") == 2) {
            car3.SetActive(true);
        }
        instance = this;
    }

    // Update is called once per frame
    void Update() {
        distance += speed * Time.deltaTime;

        timer += speed * Time.deltaTime;
        // A level is gained each time the timer reaches 300 units. With speed 10, that is every 30
        // seconds.
        if (timer >= 300) {
            level += 1;
            timer = 0;
        }

        // PlayerDamage.reallDie deactivates the player, and tag lookup skips inactive objects. The
        // flag keeps GameOver from being called more than once.
        if (!isGameOver && GameObject.FindGameObjectWithTag("Player") == null) {
            isGameOver = true;
            FindObjectOfType<UIManager>().GameOver();
        }
    }

    void GenBike() {
        Instantiate(bikeObj, bikePos.position, bikePos.rotation);
    }

    void GenTruck() {
        Instantiate(truckObj, truckPos.position, truckPos.rotation);
    }

    void GenFlyMan() {
        Instantiate(flyManObj, flyManPos.position, flyManPos.rotation);
    }

    public void SpawnRocket() {
        if (UIManager.reloadRocket >= 1) {

            AudioManager.Instance.PlayRocket();
            UIManager.reloadRocket = 0f;
            for (int i = 0; i < rocketPos.Count; i++) {
                Instantiate(rocketObj, rocketPos[i].position, transform.rotation);
            }
        }
    }
}
