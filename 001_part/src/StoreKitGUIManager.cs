/*
 * A MonoBehaviour with no members besides an empty public constructor.
 */
using UnityEngine;


public class StoreKitGUIManager : MonoBehaviour
{
	public StoreKitGUIManager()
	{}
}
