/*
 * Fires a fixed volley of fifteen shots on the frame Fire1 goes down. Update calls ShootBullet1
 * through ShootBullet15 in order. Each ShootBulletN copies FirePointCursorN's position into the
 * shared firePos field and then calls its matching EffectN. Each EffectN clones the Bullet prefab
 * at that cursor's position and rotation and passes the same range and Damage values to the
 * clone's Bulletprefab component. The fifteen pairs differ only in which cursor they read, so the
 * spread of a volley comes from where the cursors sit and how they are turned in the scene.
 */
using UnityEngine;

public class FireScript3 : MonoBehaviour
{
    /// <summary>
    /// Passed unchanged to every bullet of the volley through SetRange, so all fifteen shots share
    /// one range.
    /// </summary>
    [SerializeField]
    private int range;

    [SerializeField]
    private Vector2 firePos;

    [SerializeField]
    private float fireRate;

    /// <summary>
    /// Passed whole to each of the fifteen bullets through SetDamage; it is not divided across the
    /// volley.
    /// </summary>
    [SerializeField]
    private int Damage;

    [SerializeField]
    private LayerMask whatToHit;

    /// <summary>
    /// Prefab cloned by every EffectN. Its clone must carry a Bulletprefab component, or
    /// GetComponent returns null and the SetRange call that follows throws.
    /// </summary>
    public Transform Bullet;

    public Aim_Script aimScript;

    /// <summary>
    /// Each FirePointCursorN gives both the spawn point and the spawn rotation for shot N. All
    /// fifteen must be assigned, because every volley reads every one of them.
    /// </summary>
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
    [SerializeField]
    private Transform FirePointCursor6;
    [SerializeField]
    private Transform FirePointCursor7;
    [SerializeField]
    private Transform FirePointCursor8;
    [SerializeField]
    private Transform FirePointCursor9;
    [SerializeField]
    private Transform FirePointCursor10;
    [SerializeField]
    private Transform FirePointCursor11;
    [SerializeField]
    private Transform FirePointCursor12;
    [SerializeField]
    private Transform FirePointCursor13;
    [SerializeField]
    private Transform FirePointCursor14;
    [SerializeField]
    private Transform FirePointCursor15;

    private float timeTofire = 0;

    // Update is called once per frame
    private void Update()
    {
        // GetButtonDown is true only on the frame the button goes down, so holding Fire1 gives one
        // volley per press. Nothing here spaces volleys apart in time, so the press rate alone
        // sets how often they come.
        if (Input.GetButtonDown("Fire1"))
          {
                // The fifteen calls run in sequence within one frame, so all bullets of a volley
                // appear together. If a cursor is unassigned, reading it throws, Update stops
                // there, and the shots after it are not fired that frame.
                ShootBullet1();
                ShootBullet2();
                ShootBullet3();
                ShootBullet4();
                ShootBullet5();
                ShootBullet6();
                ShootBullet7();
                ShootBullet8();
                ShootBullet9();
                ShootBullet10();
                ShootBullet11();
                ShootBullet12();
                ShootBullet13();
                ShootBullet14();
                // The volley size is fixed by these calls. A sixteenth shot needs its own cursor
                // field, its own ShootBullet/Effect pair and another call here, because nothing
                // iterates over the cursors.
                ShootBullet15();
        }
    }

    /// <summary>
    /// Every ShootBulletN overwrites the same field, so after a volley firePos holds cursor 15's x
    /// and y. For example, cursor 15 at (3, -1, 0) leaves firePos at (3, -1).
    /// </summary>
    private void ShootBullet1()
    {
        firePos = new Vector2(FirePointCursor1.position.x, FirePointCursor1.position.y);
        Effect1();
    }
    private void ShootBullet2()
    {
        firePos = new Vector2(FirePointCursor2.position.x, FirePointCursor2.position.y);
        Effect2();
    }
    private void ShootBullet3()
    {
        firePos = new Vector2(FirePointCursor3.position.x, FirePointCursor3.position.y);
        Effect3();
    }
    private void ShootBullet4()
    {
        firePos = new Vector2(FirePointCursor4.position.x, FirePointCursor4.position.y);
        Effect4();
    }
    private void ShootBullet5()
    {
        firePos = new Vector2(FirePointCursor5.position.x, FirePointCursor5.position.y);
        Effect5();
    }
    private void ShootBullet6()
    {
        firePos = new Vector2(FirePointCursor6.position.x, FirePointCursor6.position.y);
        Effect6();
    }
    private void ShootBullet7()
    {
        firePos = new Vector2(FirePointCursor7.position.x, FirePointCursor7.position.y);
        Effect7();
    }
    private void ShootBullet8()
    {
        firePos = new Vector2(FirePointCursor8.position.x, FirePointCursor8.position.y);
        Effect8();
    }
    private void ShootBullet9()
    {
        firePos = new Vector2(FirePointCursor9.position.x, FirePointCursor9.position.y);
        Effect9();
    }
    private void ShootBullet10()
    {
        firePos = new Vector2(FirePointCursor10.position.x, FirePointCursor10.position.y);
        Effect10();
    }
    private void ShootBullet11()
    {
        firePos = new Vector2(FirePointCursor11.position.x, FirePointCursor11.position.y);
        Effect11();
    }
    private void ShootBullet12()
    {
        firePos = new Vector2(FirePointCursor12.position.x, FirePointCursor12.position.y);
        Effect12();
    }
    private void ShootBullet13()
    {
        firePos = new Vector2(FirePointCursor13.position.x, FirePointCursor13.position.y);
        Effect13();
    }
    private void ShootBullet14()
    {
        firePos = new Vector2(FirePointCursor14.position.x, FirePointCursor14.position.y);
        Effect14();
    }
    private void ShootBullet15()
    {
        firePos = new Vector2(FirePointCursor15.position.x, FirePointCursor15.position.y);
        Effect15();
    }

    /// <summary>
    /// Instantiate clones the Transform prefab and returns the clone's Transform, from which
    /// Bulletprefab is fetched. The spawn uses the cursor's full 3D position rather than firePos,
    /// so z is kept here even though firePos drops it.
    /// </summary>
    private void Effect1()
    {
        Bulletprefab bullet = Instantiate(Bullet, FirePointCursor1.position, FirePointCursor1.rotation).GetComponent<Bulletprefab>();
        // Range and damage are set after Instantiate returns. Unity has already run the clone's
        // Awake by then, so the bullet can only use these values from Start onward.
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
    private void Effect2()
    {
        Bulletprefab bullet = Instantiate(Bullet, FirePointCursor2.position, FirePointCursor2.rotation).GetComponent<Bulletprefab>();
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
    private void Effect3()
    {
        Bulletprefab bullet = Instantiate(Bullet, FirePointCursor3.position, FirePointCursor3.rotation).GetComponent<Bulletprefab>();
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
    private void Effect4()
    {
        Bulletprefab bullet = Instantiate(Bullet, FirePointCursor4.position, FirePointCursor4.rotation).GetComponent<Bulletprefab>();
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
    private void Effect5()
    {
        Bulletprefab bullet = Instantiate(Bullet, FirePointCursor5.position, FirePointCursor5.rotation).GetComponent<Bulletprefab>();
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
    private void Effect6()
    {
        Bulletprefab bullet = Instantiate(Bullet, FirePointCursor6.position, FirePointCursor6.rotation).GetComponent<Bulletprefab>();
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
    private void Effect7()
    {
        Bulletprefab bullet = Instantiate(Bullet, FirePointCursor7.position, FirePointCursor7.rotation).GetComponent<Bulletprefab>();
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
    private void Effect8()
    {
        Bulletprefab bullet = Instantiate(Bullet, FirePointCursor8.position, FirePointCursor8.rotation).GetComponent<Bulletprefab>();
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
    private void Effect9()
    {
        Bulletprefab bullet = Instantiate(Bullet, FirePointCursor9.position, FirePointCursor9.rotation).GetComponent<Bulletprefab>();
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
    private void Effect10()
    {
        Bulletprefab bullet = Instantiate(Bullet, FirePointCursor10.position, FirePointCursor10.rotation).GetComponent<Bulletprefab>();
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
    private void Effect11()
    {
        Bulletprefab bullet = Instantiate(Bullet, FirePointCursor11.position, FirePointCursor11.rotation).GetComponent<Bulletprefab>();
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
    private void Effect12()
    {
        Bulletprefab bullet = Instantiate(Bullet, FirePointCursor12.position, FirePointCursor12.rotation).GetComponent<Bulletprefab>();
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
    private void Effect13()
    {
        Bulletprefab bullet = Instantiate(Bullet, FirePointCursor13.position, FirePointCursor13.rotation).GetComponent<Bulletprefab>();
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
    private void Effect14()
    {
        Bulletprefab bullet = Instantiate(Bullet, FirePointCursor14.position, FirePointCursor14.rotation).GetComponent<Bulletprefab>();
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
    private void Effect15()
    {
        Bulletprefab bullet = Instantiate(Bullet, FirePointCursor15.position, FirePointCursor15.rotation).GetComponent<Bulletprefab>();
        bullet.SetRange(range);
        bullet.SetDamage(Damage);
    }
}
