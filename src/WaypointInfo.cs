using UnityEngine;

/// <summary>
/// A road node with one or two outgoing links that a car steers toward.
/// </summary>
public class WaypointInfo : MonoBehaviour 
{
	[HideInInspector]
	public GameObject NextWaypoint;
	public GameObject NextWaypoint1;
	public GameObject NextWaypoint2;
    public bool ConnectToFirstOfLayer;
    public bool DirectionForward = true;
    private GameObject TempWp;
    
	/// <summary>
	/// Returns a signed angle from -180 to 180. For a target straight ahead it is 0, and for one
	/// 90° to the right it is -90. NextWaypoint1 must be set when no Waypoint is passed.
	/// </summary>
	public float CalculateDegrees(Transform CarPos, GameObject Waypoint = null)
    {
		if (Waypoint == null)
        {
            if (NextWaypoint2 != null)
            { 
                // The int overload excludes the upper bound, so this gives 1 or 2 and picks
                // NextWaypoint1 or NextWaypoint2 by name.
                int RandomWpChoice = Random.Range(1, 3);
                TempWp = (GameObject)this.GetType().GetField("NextWaypoint" + RandomWpChoice).GetValue(this);
            }
            else
            {
                TempWp = NextWaypoint1;
            }
		}
		else
        {
            TempWp = Waypoint;
		}
		
		NextWaypoint = TempWp;
		
		// Get direction of target
		Vector3 dirToTarget = TempWp.transform.position - CarPos.transform.position;
		// Get forward vector of the car
        Vector3 fwd = CarPos.transform.forward;
		
		// Calculate angle between the two vectors
		float angle = Vector3.Angle(dirToTarget, fwd);
		
		// Get the cross product of the two vectors so we can calculate side
        Vector3 angleCheck = Vector3.Cross(dirToTarget, fwd);
        // Vector3.Angle has no sign. The y of the cross product is negative when the target lies
        // to the car's right.
        if (angleCheck.y < 0)
        {
            angle = -angle;
        }

		return angle;
	}
}
