using UnityEngine;

/// <summary>
/// Dead pedestrians are reset when hidden, so they come back standing. Living ones have their AI
/// paused at LOD level -1 and resumed at level 1.
/// </summary>
public class DetectLodDisabledPedestrian : MonoBehaviour 
{
	public AiPedestrianScript AP;
	public bool OnlyOnEnable;
	
	public void OnDisable () 
	{
		if (!this.OnlyOnEnable)
		{
			if (this.AP.Dead)
			{
				//Dead so reset and stands up and walks again
				this.AP.ResetPedestrian();
				this.AP.ResetPosition();
			}
			else
			{
				if (this.AP.enabled)
				{
					//If disabled due to LOD
					if (this.AP.LOD.CurrentLodLevel == -1)
					{
						this.AP.DisablePedestrianSwitch(false);
					}
				}
			}
		}
	}

	public void OnEnable () 
	{
		if (!this.AP.enabled)
		{
			if (this.AP.LOD.CurrentLodLevel == 1)
			{
				this.AP.DisablePedestrianSwitch(true);
			}
		}
	}
}
