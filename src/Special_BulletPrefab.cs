/*
 * Moves a shell along its local right axis. After range / moveSpeed seconds it splits into one
 * bullet per FirePoints entry and removes itself. A collision before then damages an Enemy, Enemy2
 * or Enemy3 target and destroys the shell, which also stops its coroutine, so no split happens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Special_BulletPrefab : MonoBehaviour
{
    [SerializeField]
    private int moveSpeed = 30;

    private float range;

    [SerializeField]
    private GameObject bullet;

    [SerializeField]
    private Transform[] FirePoints;

    private int damage;

    void Start()
    {
        StartCoroutine(BangCoroutine());
        
    }

    private void Update()
    {
        transform.Translate(Vector3.right * Time.deltaTime * moveSpeed);
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            other.gameObject.GetComponent<Enemy>().GetDamage(damage);
        }
        else if (other.gameObject.tag == "Enemy2")
        {
            other.gameObject.GetComponent<Enemy2>().GetDamage(damage);
        }
        else if (other.gameObject.tag == "Enemy3")
        {
            other.gameObject.GetComponent<Enemy3>().GetDamage(damage);
        }

        Destroy(this.gameObject);
        }

        public void SetDamage(int d)
    {
        damage = d;
    }

    public void SetRange(float r)
    {
        range = r;
    }
    private IEnumerator BangCoroutine()
    {
        // range is read when the wait begins in Start, which runs after the spawner's SetRange
        // call. With range 30 and speed 30 the split comes after 1 s.
        yield return new WaitForSeconds(range/moveSpeed);

       for (int i = 0; i<FirePoints.Length; i++)
       {
            GameObject tmpBullet = Instantiate(bullet, FirePoints[i].position, FirePoints[i].rotation);
            // Each fragment gets half the damage, rounded down by integer division (15 gives 7),
            // and five times the range.
            tmpBullet.GetComponent<Bulletprefab>().SetDamage(damage/2);
            tmpBullet.GetComponent<Bulletprefab>().SetRange(range*5f);
       }

        Destroy(this.gameObject);
    }
}
