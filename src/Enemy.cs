/*
 * Runs a shooting enemy that fires one bullet from its fire point at a fixed rate, giving each
 * bullet this enemy's range and damage. It removes itself once the player object is gone. Damage
 * lowers health and refreshes the text and bar. At zero or below the enemy awards 10 points and
 * drops a heal ball within one unit of its position.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy : MonoBehaviour
{
    private float timeTofire;
    [SerializeField]
    private float fireRate;
    [SerializeField]
    private float range;
    [SerializeField]
    private int damage;
    [SerializeField]
    private int maxHealth;
    [SerializeField]
    private Text healthText;
    [SerializeField]
    private RectTransform healthBar;
    [SerializeField]
    private int health;
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private Transform Player;
    [SerializeField]
    private GameObject HealBall;

    public Transform bullet;
    [SerializeField]
    private Transform firePoint;
    void Start()
    {
        this.Player = GameObject.FindGameObjectWithTag("Player").transform;
        health = maxHealth;
        healthText.text = health + "/" + maxHealth;
        healthBar.localScale =  new Vector3 ( health / (float)maxHealth, 1f, 1f);
    }

    void Update()
    {
        if (Time.time > timeTofire) {
            // timeTofire starts at 0, so the first shot is immediate; fireRate 2 gives one shot
            // every 0.5 seconds.
            timeTofire = Time.time + 1 / fireRate;
            ShootBullet();
        }

        if (this.Player == null) {
            Destroy(gameObject);
        }
    }

    private void ShootBullet() {
            EnemyBullet EnemyBullet = Instantiate(bullet, firePoint.position, firePoint.rotation).GetComponent<EnemyBullet>();
            EnemyBullet.SetRange(range);
            EnemyBullet.SetDamage(damage);
    }

    public void GetDamage(int dmg) {
        health -= dmg;
        if (health <= 0) {
            transform.gameObject.tag = "Dead";
            Instantiate(HealBall, transform.position + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0), transform.rotation);
            GameMaster.gm.AddScore(10);
            // Destroy takes effect at the end of the frame, so the lines below still run for this
            // hit.
            Destroy(gameObject);
        }
        healthText.text = health + "/" + maxHealth;
        healthBar.localScale =  new Vector3 ( health / (float)maxHealth, 1f, 1f);
        animator.SetTrigger ("BulletTouched");
    }
}
