/*
 * Turns the object to a random yaw once at start.
 */
using UnityEngine;

public class RandomStartYRotation : MonoBehaviour 
{
    void Start()
    {
        // Integer Range yields whole degrees 0 to 359.
        transform.Rotate(0, Random.Range(0,360), 0);
    }
}
