using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the networked objects of a two-player game by their global net id. It is added to the
/// game manager before the players are created, so instance is set by the time they register.
/// </summary>
public class NetObjectMgr : MonoBehaviour
{
	/// <summary>
	/// Seconds between the move states an owner sends. It must be above zero, since GameMgr calls
	/// onUpdate only for a positive interval.
	/// </summary>
	public static float defaultSendRate = 0.1f;
	
	public static NetObjectMgr instance;
	
	private Dictionary<string, NetObject> dictNetObjects = new Dictionary<string, NetObject>();
	
	
	public NetObjectMgr()
	{
	}
	
	void Awake()
	{
		instance = this;
	}
	
	/// <summary>
	/// Finds or adds the NetObject on obj, sets its owner and id and registers it by that id. The
	/// NetObject's onGameInit runs on a later GameMgr frame, so isOwner is set in time.
	/// </summary>
	public static NetObject setNetObjectInfo(GameObject obj, bool isOwner, string netId)
	{
		NetObject netObject = obj.GetComponent<NetObject>();
		if (netObject == null)
		{
			netObject = (NetObject)obj.AddComponent(typeof(NetObject));
		}
		netObject.isOwner = isOwner;
		netObject.netId = netId;
		
		instance.dictNetObjects[netId] = netObject;
		return netObject;
	}
	
	/// <summary>
	/// Returns null for an id that was never registered.
	/// </summary>
	public NetObject getNetObject(string netId)
	{
		NetObject netObject;
		if (dictNetObjects.TryGetValue(netId, out netObject))
		{
			return netObject;
		}
		return null;
	}
}
