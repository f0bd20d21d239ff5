/*
 * Drives the home screen: the sound toggle and its label, the Escape key to quit, and a garage
 * panel. It also runs a free-coins button limited to three uses per day. Uses are counted when the
 * SDK sets canShowSu, and the count and day are saved to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeManager : MonoBehaviour {

    public GameObject garagePanel;
    public AudioSource bgm;
    public Text soundText;
    public GameObject freeCoinsBtn;
    public GameObject successVideo;

    int freeCount = 3;
    int lastChouJiang = -1;

    // Use this for initialization
    void Start() {
        freeCoinsBtn.SetActive(SDK.Instance.GetAdFlag(6));

        freeCount = PlayerPrefs.GetInt("freeCount", 3);
        lastChouJiang = PlayerPrefs.GetInt("lastChouJiang", -1);
        // The stored day of year is compared with today, so any new day restores three uses, even
        // one a year later.
        if (lastChouJiang != System.DateTime.Now.DayOfYear) {
            freeCount = 3;
        }
        // This can hide the button that the ad flag just showed, but it never shows one the flag
        // hid.
        if (freeCount <= 0) {
            freeCoinsBtn.SetActive(false);
        }

        SDK.Instance.OnShowAd(1);
    }

    public void clickSound() {
        SDK.Instance.isSound = SDK.Instance.isSound == true ? false : true;
        SDK.Instance.clickSound();
    }

    // Update is called once per frame
    void Update() {
        bgm.mute = SDK.Instance.isSound == true ? false : true;
        if (SDK.Instance.isSound == true) {
            soundText.text = "声音:开";
        }
        else {
            soundText.text = "声音:关";
        }

        if (Input.GetKeyDown(KeyCode.Escape)) {
            SDK.Instance.QuiteGame();
        }

        // canShowSu is cleared here so each success is counted once. Both the remaining count and
        // today's day are saved, so a restart on the same day keeps the count.
        if (SDK.Instance.canShowSu == true) {
            SDK.Instance.canShowSu = false;
            successVideo.SetActive(true);
            freeCount--;
            PlayerPrefs.SetInt("freeCount", freeCount);
            PlayerPrefs.SetInt("lastChouJiang", System.DateTime.Now.DayOfYear);
            if (freeCount <= 0) {
                freeCoinsBtn.SetActive(false);
            }
            Invoke("hideSucc", 2);
        }
    }

    void hideSucc() {
        successVideo.SetActive(false);
    }

    public void freeCoins() {
        SDK.Instance.OnShowAd(6);
    }

    public void OpenPanel() {
        garagePanel.SetActive(true);
        SDK.Instance.OnShowAd(2);
    }

    public void Back() {
        garagePanel.SetActive(false);
        SDK.Instance.OnShowAd(1);
    }
}
