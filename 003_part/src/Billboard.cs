/*
 * Turns this object to match the main camera's rotation each frame, but only while a renderer
 * reports it visible and a MainCamera-tagged object was found at Start.
 */
using UnityEngine;

public class Billboard : MonoBehaviour {
	private Transform cameraTrans;
	private Transform trans;
	private bool isVisible;

	private Quaternion rot = Quaternion.Euler(0, 180, 0);

	void Start () {
		trans = transform;

		GameObject go = GameObject.FindWithTag("MainCamera");
		if (go != null)
			cameraTrans = go.transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Both checks must pass, so nothing rotates while the object is offscreen or when no
		// camera was found.
		if (isVisible && cameraTrans != null)
			trans.rotation = cameraTrans.rotation;
	}
	
	void OnBecameVisible () {
		isVisible = true;
	}
	
	void OnBecameInvisible () {
		isVisible = false;
	}
}
