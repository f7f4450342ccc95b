/*
 * Runs the game's menus and score. Start publishes this instance as gm, freezes time and reads the
 * stored best score. Each weapon, class or sub-weapon button stores a choice index in PlayerPrefs,
 * hides its panel and raises the matching UnityEvent. Only a weapon choice sets Time.timeScale
 * back to 1, so play starts once that panel is answered. AddScore keeps the running total on
 * screen, and GameOver compares it with the best score and saves any new record.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
 
public class GameMaster : MonoBehaviour
{
    [SerializeField]
    private GameObject weaponChangePanel;
    [SerializeField]
    private UnityEvent GetWeapon;

    [SerializeField]
    private GameObject playerChangePanel;
    [SerializeField]
    private UnityEvent GetPlayer;

    [SerializeField]
    private GameObject subWeaponChangePanel;
    [SerializeField]
    private UnityEvent GetSubWeapon;

    [SerializeField]
    private GameObject gameOverPanel;
    [SerializeField]
    private GameObject PausePanel;
    [SerializeField]
    private Text ScoreText;
    [SerializeField]
    private Text currentScoreText;
    [SerializeField]
    private Text highScoreText;

    /// <summary>
    /// Static handle assigned in Start. Player reaches GameOver through it, so the handle is null
    /// until this Start has run.
    /// </summary>
    public static GameMaster gm;

    private int currentScore;
    private int highScore;

    private void Start()
    {
        gm = this;
        Time.timeScale = 0f;
        // GetInt returns 0 when no "HighScore" key is stored yet, so the first game over with any
        // positive score becomes the record.
        highScore = PlayerPrefs.GetInt("HighScore");
    }

    private void WeaponSet(int i)
    {
        
        PlayerPrefs.SetInt("Weapon", i);
        Time.timeScale = 1f;
        weaponChangePanel.SetActive(false);
        // The event fires after the index is stored, so listeners that read the "Weapon" key see
        // the new choice.
        GetWeapon.Invoke();
    }

    private void PlayerSet(int i)
    {

        PlayerPrefs.SetInt("Player", i);
        playerChangePanel.SetActive(false);
        GetPlayer.Invoke();
    }

    private void SubWeaponSet(int i)
    {

        PlayerPrefs.SetInt("SubWeapon", i);
        subWeaponChangePanel.SetActive(false);
        GetSubWeapon.Invoke();
    }

    public void GetAssasultRifle()
    {
        WeaponSet(0);
    }

    public void GetSniper()
    {
        WeaponSet(1);
    }

    public void GetSprayer()
    {
        WeaponSet(2);
    }

    public void GetShotgun()
    {
        WeaponSet(3);
    }

    public void GetBlaster()
    {
        WeaponSet(4);
    }

    public void GetBlaster2()
    {
        WeaponSet(5);
    }

    public void GetScout()
    {
        PlayerSet(0);
    }

    public void GetAssasult()
    {
        PlayerSet(1);
    }

    public void GetTanker()
    {
        PlayerSet(2);
    }

    public void GetSubAssasultRifle()
    {
        SubWeaponSet(0);
    }

    public void GetFlameThrower()
    {
        SubWeaponSet(1);
    }

    public void GetSubMiniguns()
    {
        SubWeaponSet(2);
    }

    public void AddScore(int i)
    {
        currentScore += i;
        ScoreText.text = "Score: " + currentScore;
    }

    public void GameOver()
    {
        gameOverPanel.SetActive(true);
        currentScoreText.text = "Your Score: " + currentScore;

        // The comparison is strict, so equalling the best saves nothing: with a best of 500, a
        // score of 500 leaves the stored value as it was.
        if (currentScore > highScore)
        {
            highScore = currentScore;
            PlayerPrefs.SetInt("HighScore", currentScore);
        }
        highScoreText.text = "Best Score: " + highScore;
    }

    public void Retry()
    {
        // Reloading scene 1 creates a fresh GameMaster whose Start sets timeScale to 0 again and
        // resets the score to 0.
        SceneManager.LoadScene(1);
    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void Pause()
    {
        Time.timeScale = 0;
        PausePanel.SetActive(true);
    }

    public void UnPause()
    {
        Time.timeScale = 1;
        PausePanel.SetActive(false);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
