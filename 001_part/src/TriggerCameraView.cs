/*
 * While the player is inside this trigger, the main camera's SideScroller uses the given angles,
 * distance and height; leaving the trigger restores the default view.
 */
using UnityEngine;

public class TriggerCameraView : MonoBehaviour {
	public Vector3 camAngles = new Vector3(30.0f, 0.0f, 0.0f);
	public float camDistance;
	public float camHeight;
	
	protected SideScroller sideScroller;
	
	void Awake () {
		sideScroller = (SideScroller)Camera.main.GetComponent<SideScroller>();
	}
	
	void OnTriggerEnter (Collider other) {
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER) {
			return;
		}
		
		sideScroller.setCameraAngles(camAngles);
		sideScroller.minDistZ = camDistance;
		sideScroller.offsetTargetY = camHeight;
	}

	void OnTriggerExit (Collider other) {
		if (other.gameObject.layer != EtGameMgr.LAYER_PLAYER) {
			return;
		}
		
		sideScroller.restoreDefaultView();
	}
}
