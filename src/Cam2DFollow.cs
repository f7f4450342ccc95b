/*
 * Follows the object tagged Player, smoothing x and y separately and shifting the view ahead in
 * the direction of horizontal movement. When the target is lost, Update only retries the tag
 * search. FindPlayer limits that search to once every half second.
 */
using UnityEngine;

public class Cam2DFollow : MonoBehaviour
{

    public Transform target;
    public float xDamping = 0.15f;
    public float yDamping = 0.05f;
    public float lookAheadFactor = 3f;
    public float lookAheadReturnSpeed = 0.1f;
    public float lookAheadMoveThreshold = 0.1f;

    private bool updateLookAheadTarget = false;
    private float offsetZ;
    private Vector3 lastTargetPosition;
    private Vector3 currentVelocity;
    private Vector3 lookAheadPos;
    float nextTimeToSearch = 0;

    private void Start()
    {
        FindPlayer();
        lastTargetPosition = target.position;
        offsetZ = (transform.position - target.position).z;
        transform.parent = null;
    }
    private void Update() 
    {
        
        if (target == null)
        {
            FindPlayer();
            return;
        }
        // update x and y dimension
        float xMoveDelta = (target.position - lastTargetPosition).x;

        // Look-ahead jumps to full only when the target moved more than the threshold in x this
        // frame; otherwise it eases back toward zero.
        updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;

        if(updateLookAheadTarget) {
            // Example: lookAheadFactor 3 with a move to the left gives an offset of (-3, 0, 0).
            lookAheadPos = lookAheadFactor * Vector3.right * Mathf.Sign(xMoveDelta);
        } else {
            lookAheadPos = Vector3.MoveTowards (lookAheadPos, Vector3.zero, Time.deltaTime * lookAheadReturnSpeed);
        }

        Vector3 aheadTargetPos = target.position + lookAheadPos + Vector3.forward * offsetZ;
        float newX = Mathf.SmoothDamp(transform.position.x, aheadTargetPos.x, ref currentVelocity.x, xDamping);
        float newY = Mathf.SmoothDamp(transform.position.y, aheadTargetPos.y, ref currentVelocity.y, yDamping);

        //update position
        Vector3 newPos = new Vector3(newX, newY, -10f);
        // The camera's z is fixed at -10 here rather than taken from offsetZ.
        transform.position = newPos;

        // Stored after moving, so the next frame measures only that frame's target motion.
        lastTargetPosition = target.position;
    }

    void FindPlayer() {
        if (nextTimeToSearch <= Time.time) 
        {
             GameObject searchResult = GameObject.FindGameObjectWithTag("Player");
             if (searchResult != null)
                 target = searchResult.transform;
             nextTimeToSearch = Time.time + 0.5f;
        }
    }
}
