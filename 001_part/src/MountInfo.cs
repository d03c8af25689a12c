/*
 * Holds a local offset and euler angles and writes them onto a transform; the static helper does
 * so only when that transform's object has a MountInfo.
 */
using UnityEngine;

public class MountInfo : MonoBehaviour
	{	
	public Vector3 mountOffset;
	public Vector3 mountAngles;

	/**
	 * set the position and angles to the transform
	 */
	public void configure(Transform t)
		{
		t.localPosition			= mountOffset;
		t.localRotation			= Quaternion.Euler(mountAngles);
		}
		
	public static void configureMountInfo(Transform t)
		{
		MountInfo mountInfo		= t.gameObject.GetComponent<MountInfo>();
		if (mountInfo != null)
			mountInfo.configure(t);
		}
		
	}
