/*
 * Pulses the material's alpha between MinFade and MaxFade, stepping 0.002 per frame and reversing
 * direction once it passes either bound.
 */
using UnityEngine;

public class FinishSpotFader : MonoBehaviour 
{
	private bool FadingOut = false;
	public float MinFade = 0.1f;
	public float MaxFade = 0.2f;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		Color TempColor = GetComponent<Renderer>().material.color;
		
		if (FadingOut)
		{
			TempColor.a -= 0.002f;
			
			if (TempColor.a < MinFade)
			{
				FadingOut = false;
			}
		}
		else
		{
			TempColor.a += 0.002f;
			
			if (TempColor.a > MaxFade)
			{
				FadingOut = true;
			}
		}
		
		// Color is a struct, so the edited copy must be written back.
		GetComponent<Renderer>().material.color = TempColor;
	}
}
