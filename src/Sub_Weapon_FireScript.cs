/*
 * While Fire1 is held, FixedUpdate spawns one Bulletprefab bullet at FirePointCursor's position
 * and rotation, at most once per 1/fireRate seconds, and passes it range and Damage.
 */
using UnityEngine;

public class Sub_Weapon_FireScript : MonoBehaviour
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

    [SerializeField]
    private Transform FirePointCursor;

    public Transform Bullet;

    

    private float timeTofire = 0;

    private void FixedUpdate()
    {
        if (Input.GetButton("Fire1") && Time.time > timeTofire)
        {
            // Shots land only on fixed steps. With fireRate 20 the wait is 0.05 s, but with a 0.02
            // s step the next shot comes at 0.06 s.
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
        Bulletprefab bullet = Instantiate(Bullet, FirePointCursor.position, FirePointCursor.rotation).GetComponent<Bulletprefab>();
        
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
}
