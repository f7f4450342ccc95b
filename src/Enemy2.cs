/*
 * Fires a three-bullet volley at a fixed rate, one bullet from each fire point along that point's
 * rotation, each carrying this enemy's range and damage. It removes itself once the player object
 * is gone, and each hit updates the health text and bar. At zero or below it is retagged Dead,
 * drops a heal ball at its exact position and awards 25 points.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy2 : MonoBehaviour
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
    private GameObject HealBall;
    [SerializeField]
    private Transform player;

    public Transform bullet;
    [SerializeField]
    private Transform firePoint1; 
    [SerializeField]
    private Transform firePoint2; 
    [SerializeField]
    private Transform firePoint3; 
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        health = maxHealth;
        healthText.text = health + "/" + maxHealth;
        // The bar's x scale is the health fraction, so 30 of 40 shows 0.75; the float cast keeps
        // integer division from rounding it to 0.
        healthBar.localScale =  new Vector3 ( health / (float)maxHealth, 1f, 1f);
    }

    void Update()
    {
        if (Time.time > timeTofire) {
            // With 1 as an int and fireRate a float, the division is floating point. A fireRate of
            // 0 gives an infinite interval, so only the first volley fires.
            timeTofire = Time.time + 1 / fireRate;
            ShootBullet(1);
            ShootBullet(2);
            ShootBullet(3);
        }

        if (player == null) {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Values other than 1, 2 or 3 match no branch and spawn nothing.
    /// </summary>
    private void ShootBullet(int CurrentFirePoint) {
        if (CurrentFirePoint == 1) {
            EnemyBullet EnemyBullet1 = Instantiate(bullet, firePoint1.position, firePoint1.rotation).GetComponent<EnemyBullet>();
            EnemyBullet1.SetRange(range);
            EnemyBullet1.SetDamage(damage);
        } 
        if (CurrentFirePoint == 2) {
            EnemyBullet EnemyBullet2 = Instantiate(bullet, firePoint2.position, firePoint2.rotation).GetComponent<EnemyBullet>();
            EnemyBullet2.SetRange(range);
            EnemyBullet2.SetDamage(damage);
        }
        if (CurrentFirePoint == 3) {
            EnemyBullet EnemyBullet3 = Instantiate(bullet, firePoint3.position, firePoint3.rotation).GetComponent<EnemyBullet>();
            EnemyBullet3.SetRange(range);
            EnemyBullet3.SetDamage(damage);
        }
    }

    public void GetDamage(int dmg) {
        health -= dmg;
        if (health <= 0) {
            transform.gameObject.tag = "Dead";
            Instantiate(HealBall, transform.position , transform.rotation);
            GameMaster.gm.AddScore(25);
            Destroy(gameObject);
        }
        healthText.text = health + "/" + maxHealth;
        healthBar.localScale =  new Vector3 ( health / (float)maxHealth, 1f, 1f);
        animator.SetTrigger ("BulletTouched");
    }
}
