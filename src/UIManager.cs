/*
 * Drives the in-game HUD and the end-of-run screens from static state held by GameManager. Each
 * frame, Update advances the static rocket reload value toward 1, mirrors it into a fill image and
 * a percent label, and places a progress icon and stage label from distance and level. Life bars
 * follow each active car's health ratio. The pause, relive and game-over flows freeze play by
 * setting Time.timeScale to 0 and restore it to 1 when leaving, and game over adds the run's cash
 * to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour
{
    public RectTransform carIcon;
    public Text levelText;
    public Text rockerPercent;
    public GameObject gameOverPanel;
    public Text distanceText, distanceBonusText, killText, killBonusText, totalValue;
    
    public float rocketSpeed;
    /// <summary>
    /// Static reload progress, running from 0 (empty) to 1 (ready).
    /// </summary>
    public static float reloadRocket;
    public Image rocketImage;

    public Image life1, life2, life3;

    public GameObject car1, car2, car3;

    /// <summary>
    /// Assigned in Start, so it is null until Start has run.
    /// </summary>
    public static UIManager Instance;
    public PlayerDamage playeController;

    public GameObject relivePanel;

    public AudioSource[] bgm;

    public GameObject pauseMenu;

    private void Start()
    {
        // Each scene starts with the rocket empty.
        reloadRocket = 0;
        SDK.Instance.reliveCount = 3;
        foreach (AudioSource source in bgm)
        {
            source.mute = !SDK.Instance.isSound;
        }

        Instance = this;
    }

    public void reliveBtn()
    {
        SDK.Instance.OnShowAd(5);
    }

    public void dontRelive()
    {
        relivePanel.SetActive(false);
        Time.timeScale = 1;
        playeController.reallDie();
    }

    public void relive()
    {
        relivePanel.SetActive(false);
        // Restores full health on the assigned controller only.
        playeController.currentLife = playeController.maxLife;
        Time.timeScale = 1;
    }

    private void Update()
    {
        if (reloadRocket < 1)
        {
            // The value can pass 1 by one frame's step; the else branch clamps it to 1 on the next
            // frame.
            reloadRocket += rocketSpeed * Time.deltaTime;
        }
        else
        {
            reloadRocket = 1;
        }
        rockerPercent.text = Mathf.CeilToInt(rocketImage.fillAmount * 100).ToString() + "%";
        rocketImage.fillAmount = reloadRocket;
        // Example: distance 450 at level 1 gives -184 + 450 - 300 = -34.
        carIcon.localPosition = new Vector3(-184 + GameManager.distance - GameManager.level * 300f, 0, 0);
        // The displayed stage is one-based.
        levelText.text = "阶段 " + (GameManager.level + 1);
        // An inactive car's bar keeps its last fill.
        if (car1.activeSelf == true)
        {
            life1.fillAmount = (float)car1.GetComponent<PlayerDamage>().currentLife / car1.GetComponent<PlayerDamage>().maxLife;
        }
        if (car2.activeSelf == true)
        {
            life2.fillAmount = (float)car2.GetComponent<PlayerDamage>().currentLife / car2.GetComponent<PlayerDamage>().maxLife;
        }
        if (car3.activeSelf == true)
        {
            life3.fillAmount = (float)car3.GetComponent<PlayerDamage>().currentLife / car3.GetComponent<PlayerDamage>().maxLife;
        }

    }

    public void GameOver()
    {
        StartCoroutine(IEGameOver());
    }

    private IEnumerator IEGameOver()
    {
        // This wait uses scaled time, so it must finish before timeScale drops to 0.
        yield return new WaitForSeconds(1);
        Time.timeScale = 0;
        gameOverPanel.SetActive(true);
        ShowGameOver();
    }

    private void ShowGameOver()
    {
        
        distanceText.text = Mathf.FloorToInt(GameManager.distance).ToString();
        distanceBonusText.text = Mathf.FloorToInt(GameManager.distance).ToString() + " $";

        killText.text = GameManager.killed.ToString();
        killBonusText.text = (GameManager.killed * 10).ToString() + " $";

        // Example: 7 kills and distance 120.9 give 70 + 120 = 190.
        int total = GameManager.killed * 10 + Mathf.FloorToInt(GameManager.distance);
        totalValue.text = total.ToString() + " $";


        // A missing key reads as 0, so the first run simply stores the total.
        PlayerPrefs.SetInt("Cash", total + PlayerPrefs.GetInt("Cash"));

        SDK.Instance.OnShowAd(3);
    }

    public void pauseGame()
    {
        Time.timeScale = 0;
        pauseMenu.SetActive(true);
        SDK.Instance.OnShowAd(4);
    }

    public void resumeGame()
    {
        pauseMenu.SetActive(false);
        Time.timeScale = 1;
    }

    public void Back()
    {
        // Scale must return to 1 so the loaded scene is not frozen.
        Time.timeScale = 1;
        Application.LoadLevel("Home");
    }
}
