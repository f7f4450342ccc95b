/*
 * Drives a five-gun enemy that fires one bullet from each of its five fire points per tick. Each
 * bullet uses its point's rotation and gets this enemy's range and damage. The enemy deletes
 * itself when its player reference becomes null, and each hit lowers health and refreshes the
 * label and bar. At zero or below it is retagged Dead, spawns its heal ball (held here as a
 * Transform) and awards 300 points.
 */
using UnityEngine;
using UnityEngine.UI;

public class Enemy3 : MonoBehaviour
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
    private Transform player;
    [SerializeField]
    private Transform HealBall;

    public Transform bullet;
    [SerializeField]
    private Transform firePoint1; 
    [SerializeField]
    private Transform firePoint2; 
    [SerializeField]
    private Transform firePoint3; 
    [SerializeField]
    private Transform firePoint4; 
    [SerializeField]
    private Transform firePoint5; 
    
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        health = maxHealth;
        healthText.text = health + "/" + maxHealth;
        healthBar.localScale =  new Vector3 ( health / (float)maxHealth, 1f, 1f);
    }

    void Update()
    {
        if (Time.time > timeTofire) {
            timeTofire = Time.time + 1 / fireRate;
            ShootBullet(1);
            ShootBullet(2);
            ShootBullet(3);
            ShootBullet(4);
            // All five spawn in the same frame, so every volley leaves together.
            ShootBullet(5);
        }

        // A destroyed player object compares equal to null in Unity, and that is what ends this
        // enemy.
        if (player == null) {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Each branch pairs a number with its own fire point; any number outside 1 to 5 spawns
    /// nothing.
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
        if (CurrentFirePoint == 4) {
            EnemyBullet EnemyBullet4 = Instantiate(bullet, firePoint4.position, firePoint4.rotation).GetComponent<EnemyBullet>();
            EnemyBullet4.SetRange(range);
            EnemyBullet4.SetDamage(damage);
        }
        if (CurrentFirePoint == 5) {
            EnemyBullet EnemyBullet5 = Instantiate(bullet, firePoint5.position, firePoint5.rotation).GetComponent<EnemyBullet>();
            EnemyBullet5.SetRange(range);
            EnemyBullet5.SetDamage(damage);
        }
    }

    public void GetDamage(int dmg) {
        health -= dmg;
        if (health <= 0) {
            // After the Dead tag is set, bullet tag checks for Enemy3 no longer match this object.
            transform.gameObject.tag = "Dead";
            Instantiate(HealBall, transform.position , transform.rotation);
            GameMaster.gm.AddScore(300);
            Destroy(gameObject);
        }
        healthText.text = health + "/" + maxHealth;
        // Example: maxHealth 200 and a 50-damage hit from full give 150/200 and an x scale of
        // 0.75.
        healthBar.localScale =  new Vector3 ( health / (float)maxHealth, 1f, 1f);
        animator.SetTrigger ("BulletTouched");
    }
}
