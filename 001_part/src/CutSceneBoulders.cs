/*
 * Pulls the main camera's SideScroller in to the set distance and height, then 0.4 seconds later
 * plays this object's sound and shakes the camera, and ends the cut scene two seconds after that.
 */
using UnityEngine;
using System.Collections;

public class CutSceneBoulders : TriggerCutScene {
	
	protected SideScroller sideScroller;
	public float cameraDistance = 9.0f;
	public float cameraHeight = 3.0f;
	
	protected override void runCutScene () {
		this.sideScroller = (SideScroller)Camera.main.GetComponent<SideScroller>();
		StartCoroutine( cutBoulders() );
	}
	
	IEnumerator cutBoulders () {
		
		sideScroller.minDistZ = this.cameraDistance;
		sideScroller.offsetTargetY = this.cameraHeight;
		
		yield return new WaitForSeconds(0.4f);
		
		this.audio.Play();
		
		sideScroller.shakeCamera(0.5f,1.0f);
		
		yield return new WaitForSeconds(2.0f);
		
		endCutScene();
		
	}
}
