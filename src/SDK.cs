/*
 * Bridges the game to Android Java code through Unity's JNI wrappers: each public call first
 * refreshes the current activity via GetSdk, then calls a static Java method by name, logging any
 * exception instead of throwing it. Off Android, OnShowAd grants the reward at once through
 * videoSuccess, and GetAdFlag returns true. Awake keeps one persistent instance, exposed by the
 * static Instance property.
 */
using System;
using UnityEngine;

public class SDK : MonoBehaviour
{
    private static AndroidJavaClass unityClass;
    private static AndroidJavaObject currActivity;
    public AudioSource sound;
    public int reliveCount = 3;
    public bool canShowSu;
    public bool isSound = true;

    void Awake()
    {
        // A second copy arriving with a new scene destroys itself before setting _instance, so the
        // first copy stays in charge.
        if (FindObjectsOfType(typeof(SDK)).Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        _instance=this;
        DontDestroyOnLoad(gameObject);   
    }

    static SDK _instance;
    public static SDK Instance{
      get{
        return _instance;
      }
    }

    public void QuiteGame()
    {
        Debug.Log("dbg---------ExitGame");
        GetSdk();
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                currActivity.CallStatic("QuiteGame");
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
    }

    public void clickSound(){
      if (isSound)
        {
            sound.mute = false;
        }
        else
        {
            sound.mute = true;
        }
    }

    public void OnShowAd(int id)
    {
        GetSdk();
        Debug.Log("dbg----------showAd "+id);
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                currActivity.CallStatic("OnShowAd", id);
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
        else {
          // Outside Android the ad counts as watched immediately, so id 6 adds 100 Cash without
          // any video.
          videoSuccess(id+string.Empty);
        }
    }

    public void videoSuccess(string id){
      Debug.Log("suc:"+id);
      // int.Parse throws on a non-numeric id, and ids other than 5 and 6 change nothing.
      switch(int.Parse(id)){
          case 5:
              Instance.reliveCount--;
              UIManager.Instance.relive();
          break;
          case 6:
              // A missing key reads as 0, so the first reward stores 100; a stored 250 becomes
              // 350.
              int cash = PlayerPrefs.GetInt("Cash");
              cash+=100;
              PlayerPrefs.SetInt("Cash",cash);
              Instance.canShowSu=true;
          break;
      }
    }

    public void OnShowToast()
    {
        GetSdk();
        Debug.Log("dbg----------showAd ");
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                currActivity.CallStatic("OnShowToast");
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }

    }

    private static void GetSdk()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                // This is looked up again on every call; if the lookup throws, currActivity keeps
                // its previous value.
                currActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
    }

    public bool GetAdFlag(int id)
    {
        GetSdk();
        Debug.Log("dbg----------GetAdFlag " + id);
        if (Application.platform == RuntimePlatform.Android)
        {
            try
            {
                return currActivity.CallStatic<bool>("GetAdFlag", id);
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
        else { 
            return true;
        }
        // Reached only on Android, when the Java call throws.
        return false;
    }
}
