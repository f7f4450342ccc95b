/*
 * Has empty Start and Update methods, so attaching it changes nothing.
 */
using UnityEngine;

public class ScoreScript : MonoBehaviour
{
    void Start()
    {

    }

    
    void Update()
    {
        
    }
}
