/*
 * Moves the player from the Horizontal and Vertical axes, tracks health through heals and hits,
 * and shows it in HealthText and in HealthBar's x scale. GetDamage ends the game once health
 * reaches zero or below. GetPlayer replaces maxHealth, speed and health with fixed values for the
 * stored class choice.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public Rigidbody2D rb;

    [SerializeField]
    private float speed;

    private float movingSpeed;
    private float movingSpeed2;

    [SerializeField]
    private float health;

    [SerializeField]
    private RectTransform HealthBar;

    [SerializeField]
    private Text HealthText;

    [SerializeField]
    private float maxHealth;

    public bool dead = false;

    void Start()
    {
        health = maxHealth;
        SetHealth();
    }

   
    void Update()
    {
        movingSpeed = Input.GetAxis("Horizontal") * speed;
        // Velocity is written directly every frame, replacing whatever physics added, so forces
        // and gravity do not build up. The x set here is kept when y is written below.
        rb.velocity = new Vector2(movingSpeed, rb.velocity.y);

        movingSpeed2 = Input.GetAxis("Vertical") * speed;
        rb.velocity = new Vector2(rb.velocity.x, movingSpeed2);
    }

    private void SetHealth()
    {
        HealthText.text = health + "/" + maxHealth;
        // The bar width is the health fraction, so 300 of 600 gives an x scale of 0.5. After a
        // killing hit health can be negative, for example -20 of 600 gives about -0.03.
        HealthBar.localScale = new Vector3(health / maxHealth, 1f, 1f);
    }

    public void AddHealth(int i)
    {
        // Healing is capped at maxHealth: 550 plus 100 with a maximum of 600 ends at 600.
        health += i;
        if (health > maxHealth)
        {
            health = maxHealth;
        }
        SetHealth();
    }

    public void GetDamage(int a)
    {
        health -= a;

        if (health <= 0)
        {
            // On death, spawning stops and objects tagged "Enemy", "Enemy2" and "Enemy3" are removed
            // before the game-over panel opens.
            WaveSpawner.waveSpawner.gameObject.SetActive(false);
            GameObject[] Enemys = GameObject.FindGameObjectsWithTag("Enemy").Concat(GameObject.FindGameObjectsWithTag("Enemy2"))
                .Concat(GameObject.FindGameObjectsWithTag("Enemy3")).ToArray();
            for (int i = 0; i<Enemys.Length; i++)
            {
                Destroy(Enemys[i]);
            }
            GameMaster.gm.GameOver();
            dead = true;
            Destroy(this.gameObject);
        }
        SetHealth();
    }

    public bool Deadtruefalse()
    {
        return dead;
    }

    public void GetPlayer()
    {
        // Values other than 0, 1 or 2 match no branch and leave the Inspector values in place.
        if (PlayerPrefs.GetInt("Player") == 0)
        {
            maxHealth = 600f;
            speed = 7f;
            health = 600f;
            SetHealth();
        }
        if (PlayerPrefs.GetInt("Player") == 1)
        {
            maxHealth = 1000f;
            speed = 5f;
            health = 1000f;
            SetHealth();
        }
        if (PlayerPrefs.GetInt("Player") == 2)
        {
            maxHealth = 1250f;
            speed = 3f;
            health = 1250f;
            SetHealth();
        }
    }
}
