/*
 * Editor gizmos for a path node: a green line to the next node when one is set and, when the node
 * is selected, a red ray and a yellow sphere.
 */
using UnityEngine;

public class TrackNode : MonoBehaviour
{
	public GameObject objNextNode;
	public float nodeTime = 3.0f;
	
	public TrackNode()
	{
		
	}

	void Start () {
	
	}

	void OnDrawGizmos()
	{
		bool drawRays = true;
		if (!drawRays) return;
		
		if (objNextNode != null)
		{
			Gizmos.color = Color.green;		
			Gizmos.DrawLine(transform.position, objNextNode.transform.position);
		}	
	}

	
	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		
		// The ray runs four units along the node's local forward.
		Vector3 rayDirection = transform.TransformDirection(Vector3.forward) * 4.0f;
		Gizmos.DrawRay(transform.position, rayDirection);
		
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere(transform.position, 1.0f);		
	}

	
}
