/*
 * Relays this object's enable state to an AiManager. On disable, an enabled, unparked car at LOD
 * level -1 gets DisableAiSwitch(false); on enable, a disabled, unparked car gets
 * DisableAiSwitch(true). OnlyOnEnable suppresses the disable path.
 */
using UnityEngine;

public class DetectLodDisabledCar : MonoBehaviour 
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
