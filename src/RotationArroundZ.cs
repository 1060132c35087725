using UnityEngine;

public class RotationArroundZ : MonoBehaviour {
int skip = 0;
int sk = 50;
// Use this for initialization
void Start () {
// The int Random.Range excludes its upper bound, so sk ends in 50..99.
sk += Random.Range(0,50); 
}

void Update () {
skip++;
if (skip > sk) {
skip = 0;
transform.Rotate(0f,0f,1f);
}
}


}
