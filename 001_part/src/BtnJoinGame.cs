/*
 * Makes this device a remote client. It switches the game mode and attaches a
 * RemoteClientMsgHandler to a new object. It then initializes networking with that handler in
 * client mode, searches for peers and puts GameConfig into its waiting-for-peers state.
 */
using UnityEngine;

public class BtnJoinGame : SimpleEventHandler {
	public BtnJoinGame() {

	}
	
	private void Start() {
	}
	
	public override void onEvent (SimpleGUIElement elem) {
		print( "gamemode is remote client, show peer picker" );
		EtGameMgr.gameMode = EtGameMgr.EtGameMode.REMOTE_CLIENT;
		
		GameObject objNetRemoteClient = new GameObject( "NetRemoteClient" );
		RemoteClientMsgHandler remoteClientHandler = (RemoteClientMsgHandler)objNetRemoteClient.AddComponent( typeof( RemoteClientMsgHandler ) );
		NetMgr.initNet( "remote", remoteClientHandler.handleMsg );		
		NetMgr.instance.netMode = NetMgr.NetMode.Client;
		NetMgr.instance.searchForPeers();
		GameConfig.instance.setState( GameConfig.ConfigState.WAITING_FOR_PEERS );
	}
}
