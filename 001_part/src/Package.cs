/*
 * A pooled physics body that carries an item. firePackage launches it from the item's position,
 * and each frame the item is moved to follow it while the item has no parent. It returns itself to
 * the pool when the item goes inactive, when it has no item, or five seconds after Start.
 */
using UnityEngine;

public class Package : MonoBehaviour
	{	
	public Transform myTransform;	
	
	public Transform myPackageTransform;
	
	void Awake()
		{
		myTransform					= transform;
		Physics.IgnoreLayerCollision(gameObject.layer, EtGameMgr.LAYER_PLAYER);
		Physics.IgnoreLayerCollision(gameObject.layer, EtGameMgr.LAYER_ENEMY);
		}
		
	void Start()
		{
		// force return
		Invoke("returnObject", 5);
		}
	
	public void firePackage(Transform tFire)
		{
		// Only the circle's x is used, giving a sideways speed between -6 and 6, with the upward
		// speed fixed at 6.
		Vector2 circle 				= Random.insideUnitCircle * 6;
		firePackage(tFire, new Vector3(circle.x, 6, 0));
		}
		
	public void firePackage(Transform tFire, Vector3 force)
		{
		myPackageTransform			= tFire;
		myTransform.position		= myPackageTransform.position;			
		rigidbody.AddForce(force, ForceMode.VelocityChange);
		}
	
	void Update()
		{
		if (myPackageTransform != null)
			{
			// move with the item			
			// not attached to a platform so update position
			if (myPackageTransform.parent == null)
				{
				myPackageTransform.position		= myTransform.position;
				}
			// the item is no longer active - return this package
			if (!myPackageTransform.gameObject.active)
				{
				returnObject();
				}
			}
		else
			{
			returnObject();
			}
		}
		
	public void returnObject()
		{
		myPackageTransform				= null;
		ObjectPoolMgr.instance.returnObject(gameObject);
		}
		
	
	
	
	}
