/*
 * While Fire1 is held, Update spawns one Special_BulletPrefab shell at FirePointCursor, at most
 * once per 1/fireRate seconds, and passes it range and Damage. The shell is turned to the z angle
 * that aimScript.GetRanRotZ returns, not to the cursor's rotation.
 */
using UnityEngine;

public class Special_FireScript : MonoBehaviour
{
    [SerializeField]
    private int range;

    [SerializeField]
    private Vector2 firePos;

    [SerializeField]
    private float fireRate;

    [SerializeField]
    private int Damage;

    [SerializeField]
    private LayerMask whatToHit;

    public Transform Bullet;

    public Aim_Script aimScript;

    [SerializeField]
    private Transform FirePointCursor;



    private float timeTofire = 0;

    // Update is called once per frame
    private void Update()
    {
        // The check runs in Update, so shots also wait for a frame. For example, fireRate 2 allows
        // at most one shell every 0.5 s.
        if (Input.GetButton("Fire1") && Time.time > timeTofire)
        {
            timeTofire = Time.time + 1 / fireRate;
            ShootBullet();
        }
    }

    private void ShootBullet()
    {
   
            firePos = new Vector2(FirePointCursor.position.x, FirePointCursor.position.y);
            Effect();
    }

    private void Effect()
    {
        Special_BulletPrefab bullet = Instantiate(Bullet, FirePointCursor.position, Quaternion.Euler(0f, 0f, aimScript.GetRanRotZ())).GetComponent<Special_BulletPrefab>();
        
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
}
