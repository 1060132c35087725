/*
 * Places a UI sprite over the current mission target in screen space and keeps it 50 pixels inside
 * the screen edges. CheckMission shows or hides the sprite and sets its sprite name from an icon
 * texture's name, chosen by mission type and package state. Update never changes the icon, so it
 * changes only when CheckMission runs. Update chooses the target position, projects it with the
 * game camera, shifts it to centre-based coordinates and clamps it.
 */
using UnityEngine;

public class ArrowIndicator : MonoBehaviour 
{
    public GameManager GM;

	public UISprite Indicator;

	public Texture2D CarDeliveryIcon;
	public Texture2D PackageIcon;
	public Texture2D ShootoutIcon;
	public Texture2D DollarIcon;
    public Camera Cam;

    private Transform IndicatorTransform;
    public float distanceAbove = 20;
    public float blindSpot = 0.5F;
    public float hoverAngle = 270;
    private float size = 120;
	public bool hoverOnScreen = true;

    private float xCenter;
    private float yCenter;
    private float halfSize;
    private float screenSlope;

    public void Start() 
	{
		IndicatorTransform = Indicator.transform;
        CheckMission();
	}

	public void SetIndicator(string Tex)
	{
		Indicator.spriteName = Tex;
	}

	public void CheckMission()
	{
		if(GM.HasMission == true)
		{
			Indicator.gameObject.SetActive(true);

			if(GM.CurrentMissionType == 1)
			{
				SetIndicator(CarDeliveryIcon.name);
			}

			if(GM.CurrentMissionType == 2)
			{
				if(GM.HasPackage == false)
				{
					SetIndicator(PackageIcon.name);
				}
				else
				{
					SetIndicator(DollarIcon.name);
				}
			}
		}
		else
		{
			Indicator.gameObject.SetActive(false);
		}
	}

	public void Update()
	{
		if(GM.HasMission == true && GM.IsInsideBuilding == false)
		{
			Vector3 pos = Vector3.zero;

			if(GM.CurrentMissionType == 1)
			{
				if(GM.IsDrivingMissionCar == true)
				{
					pos = GM.CarDeliverySpot.transform.position;
				}
			}

			if(GM.CurrentMissionType == 2)
			{
				if(GM.HasPackage == false)
				{
					pos = GM.TargetPackage.transform.position;
				}
				else
				{
					pos = GM.PackageDeliverySpot.transform.position;
				}
			}

			// Aims 1.5 units above the target; when no case above applies, pos stays at the world
			// origin.
			Vector3 adjustedPos = GM.GameCamera.GetComponent<Camera>().WorldToScreenPoint(new Vector3(pos.x, pos.y + 1.5f, pos.z));

				
			// The position updates only while the target is in front of this transform; otherwise
			// the arrow keeps its last place.
			if ((Vector3.Dot(transform.forward, (pos - transform.position))) >= 0) 
			{
                // WorldToScreenPoint measures from the bottom-left corner, so subtracting half the
                // screen gives coordinates around the centre.
                IndicatorTransform.localPosition = new Vector3((adjustedPos.x - (Screen.width/2)), (adjustedPos.y - (Screen.height/2)), 0);
			}

			// Example: on a 1920 by 1080 screen, x stays within ±910 and y within ±490.
			if(IndicatorTransform.localPosition.x > (Screen.width/2)-50)
			{
				IndicatorTransform.localPosition = new Vector3((Screen.width/2)-50, IndicatorTransform.localPosition.y, IndicatorTransform.localPosition.z);
			}
			if(IndicatorTransform.localPosition.x < -((Screen.width/2)-50))
			{
				IndicatorTransform.localPosition = new Vector3(-((Screen.width/2)-50), IndicatorTransform.localPosition.y, IndicatorTransform.localPosition.z);
			}

			if(IndicatorTransform.localPosition.y > (Screen.height/2)-50)
			{
				IndicatorTransform.localPosition = new Vector3(IndicatorTransform.localPosition.x, (Screen.height/2)-50, IndicatorTransform.localPosition.z);
			}
			if(IndicatorTransform.localPosition.y < -((Screen.height/2)-50))
			{
				IndicatorTransform.localPosition = new Vector3(IndicatorTransform.localPosition.x, -((Screen.height/2)-50), IndicatorTransform.localPosition.z);
			}
		}
	}
}
