/*
 * Moves a bullet forward at a speed that drops over time, keeps it alive for a fixed number of
 * seconds set in the Inspector, and damages each enemy type it passes through.
 */
using UnityEngine;

public class Final_Bulletprefab : MonoBehaviour
{
    [SerializeField]
    private float moveSpeed = 120;
    private float range ;
    [SerializeField]
    private float time;
    [SerializeField]
    private float Decrease_Rate;

    private int damage;
   
    private void Start()
    {
        // Lifetime comes only from the Inspector value time, not from speed or range.
        Destroy(gameObject, time) ;
    }
    private void Update()
    {
        transform.Translate(Vector3.right * Time.deltaTime * moveSpeed);
        // Speed drops by Decrease_Rate per second. A life longer than moveSpeed / Decrease_Rate
        // turns it negative, reversing the bullet.
        moveSpeed -= Decrease_Rate * Time.deltaTime;
    }
    
    /// <summary>
    /// The bullet is not destroyed here, so it can pass through and damage several enemies during
    /// its life.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Enemy") 
        {
            other.gameObject.GetComponent<Enemy>().GetDamage(damage);
        }
        if (other.gameObject.tag == "Enemy2") 
        {
            other.gameObject.GetComponent<Enemy2>().GetDamage(damage);
        }
        if (other.gameObject.tag == "Enemy3") 
        {
            other.gameObject.GetComponent<Enemy3>().GetDamage(damage);
        }
    }

    public void SetDamage(int d)
    {
        damage = d ;
    }
}
