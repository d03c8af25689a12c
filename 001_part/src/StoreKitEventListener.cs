/*
 * A MonoBehaviour with no members besides an empty public constructor.
 */
using UnityEngine;


public class StoreKitEventListener : MonoBehaviour
{
	public StoreKitEventListener()
	{}
}
