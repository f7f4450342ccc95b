/*
 * While Fire1 is held, spawns a bullet from the cursor fire point at most once per 1 / fireRate
 * seconds. The bullet is aimed with the jittered angle from the linked aim script and gets range
 * and damage.
 */
using UnityEngine;

public class FireScript : MonoBehaviour
{
    public Transform Bullet;
    public Aim_Script aimScript;

    [SerializeField] private int range ;
    [SerializeField] private Vector2 firePos;
    [SerializeField] private float fireRate;
    [SerializeField] private int Damage;
    [SerializeField] private LayerMask whatToHit;
    [SerializeField]
    private Transform FirePointCursor;
    private float timeTofire;

    void Update()
    {
        if (Input.GetButton ("Fire1")) {
            if (Time.time > timeTofire) {
                // fireRate 4 gives at most four shots a second; holding the button longer does not
                // queue extra shots.
                timeTofire = Time.time + 1 / fireRate;
                ShootBullet ();
            }
        }
    }
    private void ShootBullet() {
        firePos = new Vector2 (FirePointCursor.position.x, FirePointCursor.position.y);
        Effect ();
    }
    private void Effect () {
            //Bullet effect (position, rotation)
        Bulletprefab Bulletprefab = Instantiate(Bullet, FirePointCursor.position, Quaternion.Euler(0,0,aimScript.GetRanRotZ())).GetComponent<Bulletprefab>();
       
        Bulletprefab.SetRange(range);
        Bulletprefab.SetDamage(Damage);
    }
}
