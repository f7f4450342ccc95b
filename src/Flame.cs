/*
 * Moves a flame along its local right axis and removes it after it covers range units or on its
 * first collision. On collision it hands its damage to an object tagged Enemy, Enemy2 or Enemy3.
 */
using UnityEngine;

public class Flame : MonoBehaviour
{
    [SerializeField]
    private int moveSpeed = 120;

    private float range;
    private int damage;
    void Start()
    {
        // Lifetime is range / moveSpeed seconds, so range 60 at speed 120 gives 0.5 s. SetRange
        // must run before Start, or range is 0.
        Destroy(this.gameObject, range / moveSpeed);
    }

    private void Update()
    {
        transform.Translate(Vector3.right * Time.deltaTime * moveSpeed);
        // The flame shrinks by 1.5 a second (0.03 each 0.02 s frame), so from scale 1 it reaches 0
        // after about 0.67 s.
        transform.localScale = new Vector3(transform.localScale.x-1.5f * Time.deltaTime, transform.localScale.y - 1.5f * Time.deltaTime, transform.localScale.z);
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Enemy")
        { other.gameObject.GetComponent<Enemy>().GetDamage(damage); }
        else if (other.gameObject.tag == "Enemy2")
        { other.gameObject.GetComponent<Enemy2>().GetDamage(damage); }
        else if (other.gameObject.tag == "Enemy3")
        { other.gameObject.GetComponent<Enemy3>().GetDamage(damage); }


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
}
