/*
 * Flies an enemy bullet along its local right axis at moveSpeed and hurts the player on trigger
 * contact. It disappears on touching any trigger, or once its range is covered.
 */
using UnityEngine;

public class EnemyBullet : MonoBehaviour
{
    [SerializeField]
    private int moveSpeed = 5;
    private float range ;
    private int damage;
    private Transform firePoint;
   
    private void Start()
    {
        // Range 10 at speed 5 gives a 2 second life.
        Destroy(gameObject, range / moveSpeed);
    }
    private void Update()
    {
        transform.Translate(Vector3.right * Time.deltaTime * moveSpeed);
    }
    
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player") 
        {
            other.gameObject.GetComponent<Player>().GetDamage(damage);
        }
        Destroy(gameObject);
    }

    public void SetDamage(int d)
    {
        damage = d ;
    }

    public void SetRange(float r)
    {
        range = r ;
    }
}
