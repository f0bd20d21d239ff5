/*
 * Lists three cars whose PlayerPrefs status is 0 (not bought), 1 (bought) or 2 (selected). It lets
 * the player buy one with saved cash or toggle its selection, and it shows the cash total every
 * frame. LoadInfo must run after every change so labels and icons match the stored statuses.
 */
using UnityEngine;
using UnityEngine.UI;

public class Garage : MonoBehaviour {
    public Text[] carTextList;
    public GameObject[] carIconList;
    public int[] priceList;
    public Text cashText;

    public GameObject notEnough;

    // Use this for initialization
    void Start() {
        // Car0 is forced to selected every time the garage opens.
        PlayerPrefs.SetInt("Car0", 2);
        LoadInfo();
        UpdateCash();
    }

    // Update is called once per frame
    void Update() {
        cashText.text = PlayerPrefs.GetInt("Cash").ToString() + " $";
    }

    public void LoadInfo() {

        // Only cars 0 to 2 are read, so carTextList, carIconList and priceList need at least three
        // entries. A status outside 0 to 2 leaves that row unchanged.
        for (int i = 0; i < 3; i++) {
            int mStatus = PlayerPrefs.GetInt("Car" + i.ToString());
            //未购买
            if (mStatus == 0) {
                carTextList[i].text = "购买: " + priceList[i].ToString() + "$";
                carIconList[i].SetActive(false);
            }
            else if (mStatus == 1) {
                //未选择
                carTextList[i].text = "选择";
                carIconList[i].SetActive(false);
            }
            else if (mStatus == 2) {
                //已选择
                carTextList[i].text = "已选择";
                carIconList[i].SetActive(true);
            }
        }

    }

    void hideNot() {
        notEnough.SetActive(false);
    }

    public void BuyCar(int _car) {
        int mStatus = PlayerPrefs.GetInt("Car" + _car.ToString());
        int mCash = PlayerPrefs.GetInt("Cash");

        // Buying moves status 0 to 1 and deducts the price. Example: 500 cash and price 300 leave
        // 200. With too little cash, the warning shows for 2 seconds.
        if (mStatus == 0) {
            if (mCash >= priceList[_car]) {
                FireBaseManager.instance.LogScreen("Buy Car" + _car.ToString());
                PlayerPrefs.SetInt("Car" + _car.ToString(), 1);
                mCash -= priceList[_car];
                PlayerPrefs.SetInt("Cash", mCash);
            }
            else {
                Debug.Log("不够啊");
                notEnough.SetActive(true);
                Invoke("hideNot", 2f);
            }
        }
        else if (mStatus == 1) {
            // Statuses 1 and 2 toggle. Nothing stops several cars from being selected at once.
            PlayerPrefs.SetInt("Car" + _car.ToString(), 2);
        }
        else if (mStatus == 2) {
            PlayerPrefs.SetInt("Car" + _car.ToString(), 1);
        }

        UpdateCash();
        LoadInfo();
    }

    void UpdateCash() {

    }

    public void PlayGame() {
        Application.LoadLevel("Game");
    }
}
