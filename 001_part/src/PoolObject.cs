/*
 * Base for pooled components; both hooks are empty virtual methods for subclasses to override.
 */
using UnityEngine;

public class PoolObject : MonoBehaviour
{
	
	public PoolObject()
	{
	}
	
	public virtual void OnRetrieve()
	{
	}
	
	public virtual void OnReturn()
	{
	}
	
}
