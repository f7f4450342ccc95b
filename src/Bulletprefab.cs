/*
 * Moves a player bullet along its local right axis and damages whichever of the three enemy types
 * it collides with. It removes itself on any collision, or when its range runs out.
 */
using UnityEngine;

public class Bulletprefab : MonoBehaviour
{
    [SerializeField]
    private int moveSpeed = 120;
    private float range ;
    private int damage;
   
    private void Start()
    {
        // SetRange must run before Start does, or range is still 0 here. Range 60 at speed 120
        // gives a 0.5 second life.
        Destroy(gameObject, range / moveSpeed);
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
