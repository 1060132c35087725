/*
 * Fades a label out over successive frames, optionally keeping it pinned above a world point, then
 * hides it and its dollars icon and resets it for reuse.
 */
using UnityEngine;

public class PooledLabelScript : MonoBehaviour {
	
	public GameManager GM;
	UILabel UIL;
	public GameObject DollarsIcon;
	
	public Vector3 TargetPosition;
	int frameskip;
	
	public bool DoFollow;
	
	void Start () {
		UIL = this.GetComponent<UILabel>();
		
		DollarsIcon.SetActive(false);
	}
	
	void LateUpdate () {
		if(DoFollow){
			Vector3 screenPos = GM.GameCamera.transform.GetComponent<Camera>().WorldToScreenPoint(new Vector3(TargetPosition.x,TargetPosition.y+2, TargetPosition.z));
		
			// Screen coordinates are shifted so the screen centre becomes the origin; the +2 on y
			// places the label above TargetPosition.
			this.transform.localPosition = new Vector3(screenPos.x-Screen.width/2, screenPos.y - Screen.height/2, 0);
		}

		UIL.alpha -= 0.015f;
		
		if(UIL.alpha <= 0) {
			// Alpha is restored before hiding so the next reuse starts fully visible.
			UIL.alpha = 1;
			this.enabled = false;
			
			this.gameObject.SetActive(false);
			DollarsIcon.SetActive(false);
			
			DoFollow = false;
		}
	}
}
