/*
 * Hands this object's VirtualStick to the local player actor, searching the scene for one when
 * none is assigned.
 */
using UnityEngine;

public class BtnPlayerStick : VirtualStickHandler {
	public GameActorPlayerLocal actorPlayer;

	private void Start() 
	{
		if ( actorPlayer == null ) {
			actorPlayer = (GameActorPlayerLocal) FindObjectOfType( typeof( GameActorPlayerLocal ) );
		}
		
		VirtualStick vStick = (VirtualStick) GetComponent( typeof( VirtualStick ) );
		actorPlayer.setStick( vStick );
	}
}
