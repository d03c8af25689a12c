/*
 * Receives VirtualStick changes; subclasses override onStick to read direction and power.
 */
using UnityEngine;

public class VirtualStickHandler : MonoBehaviour {

	public virtual void onStick(VirtualStick stick) {
	}
}
