/*
 * Turns on Firebase Analytics collection at Start. LogScreen records a screen_view event with the
 * given text as the screen name, and instance refers to whichever copy ran Awake last.
 */
using Firebase.Analytics;
using UnityEngine;

public class FireBaseManager : MonoBehaviour {

    public static FireBaseManager instance;
    // Use this for initialization

    void Awake() {
        instance = this;
    }
    void Start() {
        InitializeFirebase();
    }

    // Update is called once per frame
    void Update() {

    }

    void InitializeFirebase() {
        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
    }

    public void LogScreen(string _log) {
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventScreenView, FirebaseAnalytics.ParameterScreenName, _log);
    }
}
