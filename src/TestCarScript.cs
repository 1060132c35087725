/*
 * Turns press and release events from on-screen buttons into steering and throttle values of -1, 0
 * or 1 on each physics step, and copies them to h and v.
 */
using UnityEngine;

public class TestCarScript : MonoBehaviour
{
	[HideInInspector]public float h;
	[HideInInspector]public float v;
	public float CarThrottle;
	public float Steering;

	bool LeftPressed;
	bool RightPressed;
	bool GasPress;
	bool BrakePress;

	void Awake()
	{
	}

    // Use this for initialization
    private void Start()
    {
    }

	public void GoLeftPressed()
	{
		LeftPressed = true;
	}
	public void GoLeftReleased()
	{
		LeftPressed = false;
	}
	public void GoRightPressed()
	{
		RightPressed = true;
	}
	public void GoRightReleased()
	{
		RightPressed = false;
	}
	public void GasPressed()
	{
		GasPress = true;
	}
	public void GasReleased()
	{
		GasPress = false;
	}
	public void BrakePressed()
	{
		BrakePress = true;
	}
	public void BrakeReleased()
	{
		BrakePress = false;
	}
   
    private void FixedUpdate()
    {
       if(LeftPressed) { Steering = -1;}
	   // Right is checked after left, so holding both steers right (1).
	   if(RightPressed) { Steering = 1;}
	   if(!LeftPressed && !RightPressed) { Steering = 0;}

	   if(GasPress) { CarThrottle = 1;}
	   // Brake is checked after gas, so holding both gives -1.
	   if(BrakePress) { CarThrottle = -1;}
	   if(!GasPress && !BrakePress) { CarThrottle = 0;}

	   v = CarThrottle;
	   h = Steering;
    }
}
