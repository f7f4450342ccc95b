/*
 * While Fire1 is held, fires at most once per 1 / fireRate seconds from a randomly picked fire
 * point. Each shot spawns a Final_Bulletprefab at that point's position and rotation and hands it
 * the damage value.
 */
using UnityEngine;

public class Final_FireScript : MonoBehaviour
{
    public Transform Bullet;
    public Aim_Script aimScript;

    [SerializeField] private Vector2 firePos;
    [SerializeField] private float fireRate;
    [SerializeField] private int Damage;
    [SerializeField] private LayerMask whatToHit;
    [SerializeField]
    private Transform[] FirePoints;
    private int currentFirePoint;
    private float timeTofire;

    void Update()
    {
        if (Input.GetButton ("Fire1")) {
            if (Time.time > timeTofire) {
                timeTofire = Time.time + 1 / fireRate;
                // Random.Range with ints excludes 10 and gives indices 0 to 9, so FirePoints needs
                // at least ten entries.
                currentFirePoint = Random.Range (0, 10); 
                ShootBullet ();
            }
        }
    }
    private void ShootBullet() {
        firePos = new Vector2 (FirePoints[currentFirePoint].position.x, FirePoints[currentFirePoint].position.y);
        Effect ();
    }
    private void Effect () {
            //Bullet effect (position, rotation) 
        Final_Bulletprefab Final_Bulletprefab = Instantiate(Bullet, FirePoints[currentFirePoint].position, FirePoints[currentFirePoint].rotation).GetComponent<Final_Bulletprefab>();
        Final_Bulletprefab.SetDamage(Damage);
    }
}
