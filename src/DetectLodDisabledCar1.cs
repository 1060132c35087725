/*
 * Passes enable changes on to an AiManager. Disabling calls DisableAiSwitch(false) for an enabled,
 * unparked car whose LOD level is -1, unless OnlyOnEnable is set; enabling calls
 * DisableAiSwitch(true) for a disabled, unparked car.
 */
using UnityEngine;

public class DetectLodDisabledCar1 : MonoBehaviour 
{
	public AiManager AC;
	public bool OnlyOnEnable;
	
	public void OnDisable () 
	{
		if (!this.OnlyOnEnable)
		{
			if (this.AC.enabled)
			{
				//If disabled by LOD and not parked
				if (this.AC.LOD.CurrentLodLevel == -1 && this.AC.ParkedOrIdle == false)
				{
					this.AC.DisableAiSwitch(false);
				}
			}
		}
	}

	public void OnEnable () 
	{
		if (!this.AC.enabled)
		{
			//If not parked
			if (this.AC.ParkedOrIdle == false)
			{
				this.AC.DisableAiSwitch(true);
			}
		}
	}
}
