/*
 * Turns its object one degree around its local Y axis every frame.
 */
using UnityEngine;

public class RotationArroundY : MonoBehaviour {

    void Update () {
        transform.Rotate(0f,1f,0f);
    }
}
