/*
 * Drives the game scene through text commands and checks its rules: the enemy schedule, damage,
 * aimed fire, rockets, distance levels, revives, game over pay, pause and visual effects. Each
 * test starts in Home with its own prefs file, and the constructor then presses Play. Times are
 * seconds of game time passed to "wait", and "wait 0.034" advances about one short step. Console
 * output is captured, so sounds and ad calls are checked as printed lines.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : GameTest {
    public GameTests() => Do("click Play");

    /// <summary>
    /// Looked up by name again on every use, so it always refers to the car that is on screen now.
    /// </summary>
    static PlayerDamage Car1 => Find<PlayerDamage>("Car1");

    [Fact]
    public void Enemies_come_on_schedule_and_bikes_leave() {
        // No bike exists at 1.9 s. By 3.1 s there is one bike, one truck and one flier.
        Do("wait 1.9");
        Assert.Empty(All<AIBike>());
        Do("wait 1.2");
        Assert.Single(All<AIBike>());
        Assert.Single(All<AITruck>());
        Assert.Single(All<FlyMan>());
        Do("wait 5");
        Assert.Equal(2, All<AIBike>().Length);
        Assert.Equal(3, All<FlyMan>().Length);
        var bikes = All<AIBike>();
        // The two bikes must start on paths with different first x values, so they do not overlap.
        Assert.NotEqual(bikes[0].customPath[0].x, bikes[1].customPath[0].x);
        Do("wait 6");
        Assert.Equal(3, All<AIBike>().Length);
        // By 14.1 s the first bike has driven off to the left, past x = -9, while a third bike has
        // arrived.
        Assert.True(bikes[0].transform.position.x < -9);
    }

    [Fact]
    public void Bursts_hurt_the_car_and_a_truck_bomb_costs_ten() {
        Do("wait 6");
        Assert.InRange(Car1.currentLife, 1, 99);
        Do("wait 7.1");
        var bomb = All<Bomb>().Single();
        int life;
        // The loop records life before each short step and stops once the bomb object tests false.
        // The recorded value is therefore the life just before the step that removed the bomb.
        do {
            life = Car1.currentLife;
            Do("wait 0.034");
        } while (bomb);
        Assert.True(Car1.currentLife <= life - 10);
        Assert.Contains("sound: explosion1", Out);
    }

    [Fact]
    public void Aimed_fire_kills_a_bike() {
        var arm = GameObject.Find("Car1").GetComponent<Player>().shootArm;
        // Pixel (880, 60) maps to world ((880-480)/60, (60-270)/60), about (6.67, -3.5). A touch
        // there leaves the arm unrotated.
        Do("touch 880 60", "wait 0.1");
        Assert.Equal(Quaternion.identity, arm.rotation);
        Do("wait 2");
        var bike = All<AIBike>().Single();
        bool blinked = false;
        // Makes up to 60 touches, each aimed at the bike's current world position, and notes
        // whether the bike ever showed red between hits.
        for (int i = 0; i < 60 && bike; i++) {
            Do(Touch(bike.transform.position));
            blinked |= bike && bike.GetComponent<SpriteRenderer>().material.color.Equals(Color.red);
        }
        Assert.False(bike);
        Assert.True(blinked);
        Assert.True(arm.rotation.z > 0);
        Assert.Equal(1, GameManager.killed);
        Assert.NotNull(GameObject.Find("BikeWreck(Clone)"));
        Assert.Contains("sound: explosion1", Out);
    }

    [Fact]
    public void Rockets_fire_at_a_full_meter() {
        Do("click Rocket");
        Assert.Empty(All<Rocket>());
        Do("wait 10.1");
        Assert.Equal("100%", Find<Text>("RocketPercent").text);
        Do("click Rocket");
        Assert.Equal(4, All<Rocket>().Length);
        Assert.Contains("sound: rocket", Out);
        Assert.True(Find<Image>("RocketMeter").fillAmount < 0.01f);
        Do("wait 1.5");
        Assert.Empty(All<Rocket>());
        Assert.True(All<AutoDestroy>().Length >= 4);
    }

    [Fact]
    public void Touches_follow_their_rules() {
        Do("wait 3.1");
        var ray = GameObject.Find("Ray").transform;
        var flier = All<FlyMan>().Single();
        // Puts a truck bomb and a flier on the Ray object. The bomb is removed while the flier
        // survives, and two damage then kills the flier, counting one kill.
        var bomb = Object.Instantiate(All<Truck>().Single().bombObj, ray.position, Quaternion.identity);
        flier.transform.position = ray.position;
        Do("wait 0.034");
        Assert.False(bomb);
        Assert.True(flier);
        flier.GetComponent<EnemyDamage>().TakeDamage(2);
        Do("wait 0.034");
        Assert.False(flier);
        Assert.Equal(1, GameManager.killed);

        var bike = All<AIBike>().Single();
        // A rocket placed on the bike destroys it, but the kill count stays at 1.
        Object.Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().rocketObj, bike.transform.position, Quaternion.identity);
        Do("wait 0.034");
        Assert.False(bike);
        Assert.Equal(1, GameManager.killed);
    }

    [Fact]
    public void Distance_levels_and_life_bars_progress() {
        for (int i = 0; i < 31; i++) {
            // Life is reset to 50 each second so the car survives 31 s of driving.
            Car1.currentLife = 50;
            Do("wait 1");
        }
        Assert.Equal(1, GameManager.level);
        Assert.Equal("阶段 2", Find<Text>("Level").text);
        Assert.InRange(GameManager.distance, 300, 320);
        // The icon moves one unit per metre beyond 300. For example, a distance of 310 puts it at
        // -174.
        Assert.Equal(-184 + GameManager.distance - 300, Find<RectTransform>("CarIcon").localPosition.x, 1);
        Assert.Equal(Car1.currentLife / 100f, Find<Image>("Life1").fillAmount, 0.05f);
    }

    [Fact]
    public void A_dead_car_revives_for_an_ad_or_explodes() {
        // The first death opens the revive panel and freezes time. Relive refills life to 100,
        // leaves reliveCount at 2 and unfreezes time.
        Car1.TakeDamage(100);
        Assert.NotNull(GameObject.Find("RelivePanel"));
        Assert.Equal(0, Time.timeScale);
        Do("click Relive");
        Assert.Equal(100, Car1.currentLife);
        Assert.Equal(2, SDK.Instance.reliveCount);
        Assert.Equal(1, Time.timeScale);
        Assert.Null(GameObject.Find("RelivePanel"));

        var car = Car1;
        car.TakeDamage(100);
        Do("click NoRelive");
        Assert.False(car.gameObject.activeSelf);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.Contains("sound: explosion1", Out);
    }

    [Fact]
    public void No_revives_or_no_ad_kill_at_once() {
        SDK.Instance.reliveCount = 0;
        Car1.TakeDamage(100);
        Assert.Null(GameObject.Find("Car1"));
        Assert.Null(GameObject.Find("RelivePanel"));

        // On Android the stub bridge answers false to typed calls. Setting the Car1 pref to 2
        // makes Car2 the spawned car, and its death also skips the panel.
        Application.platform = RuntimePlatform.Android;
        PlayerPrefs.SetInt("Car1", 2);
        Do("click Pause", "click Home", "click Play");
        Find<PlayerDamage>("Car2").TakeDamage(100);
        Assert.Null(GameObject.Find("Car2"));
        Assert.Null(GameObject.Find("RelivePanel"));
    }

    [Fact]
    public void Game_over_pays_distance_and_kills() {
        PlayerPrefs.SetInt("Cash", 50);
        Do("wait 2");
        Car1.TakeDamage(100);
        Do("click NoRelive", "wait 0.9");
        Assert.Null(GameObject.Find("GameOverPanel"));
        Do("wait 0.2");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("GameOverPanel"));
        // For example, 12.7 m and one kill pay 12 + 10 = 22. The payout is added to the stored
        // cash.
        int total = Mathf.FloorToInt(GameManager.distance) + GameManager.killed * 10;
        Assert.Equal(total + " $", Find<Text>("Total").text);
        Assert.Equal(50 + total, PlayerPrefs.GetInt("Cash"));
        Do("click Home", "click Garage");
        Assert.Equal(50 + total + " $", Find<Text>("Cash").text);
    }

    [Fact]
    public void Pause_resume_and_home() {
        // Resume is not shown before pausing, so the command only prints a warning.
        Do("click Resume");
        Assert.Contains("no button Resume on screen", Out);
        Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(GameObject.Find("PausePanel"));
        Assert.Contains("showAd 4", Out);
        Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        Do("click Pause", "click Home");
        Assert.NotNull(GameObject.Find("HomeManager"));
        Assert.Equal(1, Time.timeScale);
        // Returning Home must not leave a duplicate SDK object.
        Assert.Single(All<SDK>());

        // With the Car2 pref set to 2, Play spawns Car3 instead.
        PlayerPrefs.SetInt("Car2", 2);
        Do("click Play");
        Assert.NotNull(GameObject.Find("Car3"));
        Assert.Null(GameObject.Find("Car2"));
    }

    [Fact]
    public void Effects_run() {
        var wheel = GameObject.Find("Wheel").transform;
        var background = Find<MeshRenderer>("Background");
        var rotation = wheel.rotation;
        Car1.TakeDamage(1);
        Do("wait 0.15");
        Assert.True(GameObject.Find("Car1").GetComponent<SpriteRenderer>().material.color.Equals(Color.red));
        Assert.NotEqual(rotation, wheel.rotation);
        Assert.True(background.material.mainTextureOffset.x > 0);
        Do("wait 10", "click Rocket", "wait 1.5");
        Assert.NotEmpty(All<AutoDestroy>());
        Do("wait 2");
        // Two seconds after the rocket burst, the only AutoDestroy objects left are bullets.
        Assert.DoesNotContain(All<AutoDestroy>(), e => e.gameObject.name != "Bullet(Clone)");
    }
}
