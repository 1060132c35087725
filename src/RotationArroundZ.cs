using UnityEngine;

public class RotationArroundZ : MonoBehaviour {
int FramesSinceStep = 0;
int FramesPerStep = 50;
// Use this for initialization
void Start () {
// The int Random.Range excludes its upper bound, so FramesPerStep ends in 50..99.
FramesPerStep += Random.Range(0,50); 
}

void Update () {
FramesSinceStep++;
if (FramesSinceStep > FramesPerStep) {
FramesSinceStep = 0;
transform.Rotate(0f,0f,1f);
}
}


}
