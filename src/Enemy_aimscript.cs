/*
 * Rotates this object each frame to face the object tagged Player, and exposes the last normalized
 * direction as a 2D vector.
 */
using UnityEngine;

public class Enemy_aimscript : MonoBehaviour
{
    public Vector3 difference;
    [SerializeField]
    private Transform Player;

    private void Start()
    {
        this.Player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    private void Update()
    {
        difference = this.Player.position - transform.position;
        difference.Normalize();
        float rotZ = Mathf.Atan2 (difference.y, difference.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler (0f, 0f, rotZ);
    }
    
    public Vector2 GetDirection () {
        // The z component is dropped, and the value comes from the latest Update.
        return new Vector2 (difference.x, difference.y);
    }
    
}
