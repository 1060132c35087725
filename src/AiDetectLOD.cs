using UnityEngine;

/// <summary>
/// Used for enabling and disabling AI car switching based on whether the LOD is on or off
                /// </summary>
		public class AiDetectLOD : MonoBehaviour
{

				/// <summary>
				/// Look at AiManager.cs for more details
				/// </summary>
	public AiManager AM;	
	public bool OnlyOnEnable;
	
	
		public void OnDisable()
    {
      if(!OnlyOnEnable) 
	  {
        if(AM.enabled)
		{
			//if we are not in a LOD mode and we are not a parked car, then disable car swtiching
			if(AM.LOD.CurrentLodLevel == -1 && !AM.ParkedOrIdle)
            {
           		AM.DisableAiSwitch(false);
            }
        }
	  }
	}
		
		public void OnEnable()
	{
		if(!AM.enabled) 
		{
			if(!AM.ParkedOrIdle) 
			{
				AM.DisableAiSwitch(true);
			}
		}
	}
}
