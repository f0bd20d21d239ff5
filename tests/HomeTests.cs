/*
 * Drives the Home scene and checks sound muting, the daily free-coin limit, garage ads, car buying
 * and selection, scene loading and the quit key. Cash, the free-coin day and car choices are kept
 * in the test's prefs file, so Restart checks what persists between runs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : GameTest {
    [Fact]
    public void Sound_mutes_home_and_game() {
        // One toggle mutes the SDK sound, the home music and the label. After Play, the game's BGM
        // is also muted.
        Do("click Sound");
        Assert.False(SDK.Instance.isSound);
        Assert.True(SDK.Instance.sound.mute);
        Assert.True(Find<HomeManager>("HomeManager").bgm.mute);
        Assert.Equal("声音:关", Find<Text>("Sound").text);
        Do("click Play");
        Assert.True(Find<AudioSource>("BGM").mute);
    }

    [Fact]
    public void Free_coins_three_times_a_day() {
        Do("click FreeCoins");
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.NotNull(GameObject.Find("SuccessPanel"));
        Do("wait 2.1");
        Assert.Null(GameObject.Find("SuccessPanel"));
        // Each claim adds 100 cash. After three claims the button disappears and prints a warning,
        // and it stays hidden after a restart on the same day.
        Do("click FreeCoins", "click FreeCoins", "click FreeCoins");
        Assert.Equal(300, PlayerPrefs.GetInt("Cash"));
        Assert.Contains("no button FreeCoins on screen", Out);
        Restart();
        Assert.Null(GameObject.Find("FreeCoins"));
        // A stored day-of-year that differs from today's brings the button back.
        PlayerPrefs.SetInt("lastChouJiang", DateTime.Now.DayOfYear + 1);
        Restart();
        Assert.NotNull(GameObject.Find("FreeCoins"));
    }

    [Fact]
    public void Garage_opens_and_closes_with_ads() {
        Do("click Garage");
        Assert.NotNull(GameObject.Find("GaragePanel"));
        Assert.Contains("showAd 2", Out);
        Do("click GarageBack");
        Assert.Null(GameObject.Find("GaragePanel"));
        // Closing the garage must end the output with these two lines, in this order.
        Assert.EndsWith("showAd 1\nsuc:1\n", Out);
    }

    [Fact]
    public void Cars_are_bought_selected_or_refused() {
        PlayerPrefs.SetInt("Cash", 600);
        // Buying Car1 with 600 cash leaves 100. Car2 costs 1000, so it is refused and shows a
        // panel that closes after about 2 s.
        Do("click Garage", "click Car1");
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("选择", Find<Text>("Car1").text);
        Assert.Contains("analytics: screen_view screen_name=Buy Car1", Out);
        Do("click Car1", "click Car0");
        Assert.Equal("已选择", Find<Text>("Car1").text);
        Assert.NotNull(GameObject.Find("CarIcon1"));
        Assert.Equal("选择", Find<Text>("Car0").text);
        Assert.Null(GameObject.Find("CarIcon0"));

        Do("click Car2");
        Assert.NotNull(GameObject.Find("NotEnoughPanel"));
        Assert.Equal("购买: 1000$", Find<Text>("Car2").text);
        Assert.Equal("100 $", Find<Text>("Cash").text);
        Do("wait 2.1");
        Assert.Null(GameObject.Find("NotEnoughPanel"));

        Restart();
        Do("click Garage");
        Assert.Equal("已选择", Find<Text>("Car0").text);
        // After a restart, the Car0 button shows as selected and the Car1 pref holds 2.
        Assert.Equal(2, PlayerPrefs.GetInt("Car1"));
    }

    [Fact]
    public void Play_loads_the_game_keeping_sdk_and_sounds() {
        var sdk = SDK.Instance;
        var audio = AudioManager.Instance;
        Do("click Play");
        Assert.Null(GameObject.Find("HomeManager"));
        Assert.NotNull(GameObject.Find("GameManager"));
        Assert.True(sdk && audio);
        // Loading the game keeps these exact instances rather than creating new ones.
        Assert.Same(sdk, SDK.Instance);
        Assert.Same(audio, AudioManager.Instance);
    }

    [Fact]
    public void Escape_asks_to_quit() {
        // Off Android, Escape only prints a debug line and makes no bridge calls. On Android it
        // calls QuiteGame on the current activity.
        Do("key Escape");
        Assert.Contains("dbg---------ExitGame", Out);
        Assert.Empty(AndroidJavaObject.calls);
        Application.platform = RuntimePlatform.Android;
        Do("key Escape");
        Assert.Contains("currentActivity.QuiteGame()", AndroidJavaObject.calls);
    }
}
