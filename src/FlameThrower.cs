/*
 * While Fire1 is held, FixedUpdate spawns one Flame from the Bullet prefab at FirePointCursor's
 * position and rotation, at most once per 1/fireRate seconds, and passes it range and Damage.
 */
using UnityEngine;

public class FlameThrower : MonoBehaviour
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
            // With fireRate 10 the next flame may come 0.1 s later. With fireRate 0 the wait
            // becomes infinite, so only the first flame is fired.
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
        Flame bullet = Instantiate(Bullet, FirePointCursor.position, FirePointCursor.rotation).GetComponent<Flame>();
        
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
}
