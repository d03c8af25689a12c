/*
 * Each LateUpdate places this object at tFollow plus offset, optionally dropping it onto world
 * geometry hit by a downward ray of 10 units.
 */
using UnityEngine;

public class FollowTransformPos : MonoBehaviour
	{	
	public Transform tFollow;
	public string tFollowName;
	public Vector3 offset;
	
	public bool clampToWorld;
	
	private Transform myTransform;
	
	private bool initialized 		= false;
	private int layerMaskWorld		= 1 << EtGameMgr.LAYER_WORLD;
	
	/// <summary>
	/// Runs lazily on the first LateUpdate instead of in Start.
	/// </summary>
	void init()				
		{
		initialized 				= true;
		myTransform 				= transform;

		// no follow set - set the target to the player
		if (tFollow == null)
			{
			// Resolution order: an object named tFollowName found from the Player object, else
			// Player itself.
			if (tFollowName != null && tFollowName != string.Empty)
				tFollow 				= GameUtil.FindFromBase(GameObject.Find("Player"), tFollowName).transform;
				
			if (tFollow == null)
				tFollow					= GameObject.Find("Player").transform;
			}		
		}
		
	void LateUpdate()
		{
		if (!initialized)
			init();

		myTransform.position		= tFollow.position + offset;
		
		if (clampToWorld)
			{
			RaycastHit hit;
			if (Physics.Raycast(new Ray(myTransform.position, -Vector3.up), out hit, 10, layerMaskWorld))
				{
				myTransform.position = hit.point;
				}
			}
		}
	}
