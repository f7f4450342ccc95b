/*
 * While Fire1 is held, fires a five-bullet spread once per 1 / fireRate seconds, one bullet from
 * each cursor fire point. Each ShootBullet method stores its point's position and calls the
 * matching Effect method. That method spawns the bullet with the point's own rotation and passes
 * it range and damage. No jitter from the aim script is applied.
 */
using UnityEngine;

public class FireScript2 : MonoBehaviour
{
    public Transform Bullet;
    public Aim_Script aimScript;

    [SerializeField] private int range ;
    [SerializeField] private Vector2 firePos;
    [SerializeField] private float fireRate;
    [SerializeField] private int Damage;
    [SerializeField] private LayerMask whatToHit;
    [SerializeField]
    private Transform FirePointCursor1;
    [SerializeField]
    private Transform FirePointCursor2;
    [SerializeField]
    private Transform FirePointCursor3;
    [SerializeField]
    private Transform FirePointCursor4;
    [SerializeField]
    private Transform FirePointCursor5;


    private float timeTofire;

    void Update()
    {
        if (Input.GetButton ("Fire1")) {
            if (Time.time > timeTofire) {
                // The timer is set before the five calls, so all five bullets share one tick;
                // fireRate 2 gives a volley every 0.5 seconds.
                timeTofire = Time.time + 1 / fireRate;
                ShootBullet1 ();
                ShootBullet2 ();
                ShootBullet3 ();
                ShootBullet4 ();
                // After this call firePos holds the fifth point's position, since each call
                // overwrites it.
                ShootBullet5 ();
            }
        }
    }
    private void ShootBullet1() {
        firePos = new Vector2 (FirePointCursor1.position.x, FirePointCursor1.position.y);
        Effect1 ();
    }
     private void ShootBullet2() {
        firePos = new Vector2 (FirePointCursor2.position.x, FirePointCursor2.position.y);
        Effect2 ();
    }
     private void ShootBullet3() {
        firePos = new Vector2 (FirePointCursor3.position.x, FirePointCursor3.position.y);
        Effect3 ();
    }
     private void ShootBullet4() {
        firePos = new Vector2 (FirePointCursor4.position.x, FirePointCursor4.position.y);
        Effect4 ();
    }
     private void ShootBullet5() {
        firePos = new Vector2 (FirePointCursor5.position.x, FirePointCursor5.position.y);
        Effect5 ();
    }
    /// <summary>
    /// The spawn uses the point's full position and rotation, not firePos.
    /// </summary>
    private void Effect1 () {
            //Bullet effect (position, rotation)
        Bulletprefab Bulletprefab = Instantiate(Bullet, FirePointCursor1.position, FirePointCursor1.rotation).GetComponent<Bulletprefab>();
        // Range is an int here, and the bullet divides it by its speed to set its lifetime; for
        // example, 60 at 120 gives 0.5 seconds.
        Bulletprefab.SetRange(range);
        Bulletprefab.SetDamage(Damage);
    }
    
    private void Effect2 () {
            //Bullet effect (position, rotation)
        Bulletprefab Bulletprefab = Instantiate(Bullet, FirePointCursor2.position, FirePointCursor2.rotation).GetComponent<Bulletprefab>();
        Bulletprefab.SetRange(range);
        Bulletprefab.SetDamage(Damage);
    }

     private void Effect3 () {
            //Bullet effect (position, rotation)
        Bulletprefab Bulletprefab = Instantiate(Bullet, FirePointCursor3.position, FirePointCursor3.rotation).GetComponent<Bulletprefab>();
        Bulletprefab.SetRange(range);
        Bulletprefab.SetDamage(Damage);
    }

     private void Effect4 () {
            //Bullet effect (position, rotation)
        Bulletprefab Bulletprefab = Instantiate(Bullet, FirePointCursor4.position, FirePointCursor4.rotation).GetComponent<Bulletprefab>();
        Bulletprefab.SetRange(range);
        Bulletprefab.SetDamage(Damage);
    }

     /// <summary>
     /// The Effect methods differ only in which cursor point they read, so a new barrel needs its
     /// own field, its own pair of methods and its own call in Update.
     /// </summary>
     private void Effect5 () {
            //Bullet effect (position, rotation)
        Bulletprefab Bulletprefab = Instantiate(Bullet, FirePointCursor5.position, FirePointCursor5.rotation).GetComponent<Bulletprefab>();
        Bulletprefab.SetRange(range);
        Bulletprefab.SetDamage(Damage);
    }
}
