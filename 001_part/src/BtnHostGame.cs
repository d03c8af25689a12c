/*
 * Makes this device the local host. It switches the game mode and attaches a LocalServerMsgHandler
 * to a new object. It then initializes networking with that handler in server mode, searches for
 * peers and puts GameConfig into its waiting-for-peers state.
 */
using UnityEngine;

public class BtnHostGame : SimpleEventHandler {
	public BtnHostGame() {

	}
	
	private void Start() {
	}
	
	public override void onEvent (SimpleGUIElement elem) {
		print( "gamemode is local server, show peer picker" );
		EtGameMgr.gameMode = EtGameMgr.EtGameMode.LOCAL_SERVER;
		
		GameObject objNetLocalServer = new GameObject( "NetLocalServer" );
		LocalServerMsgHandler localServerHandler = (LocalServerMsgHandler)objNetLocalServer.AddComponent( typeof( LocalServerMsgHandler ) );
		NetMgr.initNet( "host", localServerHandler.handleMsg );	
		NetMgr.instance.netMode = NetMgr.NetMode.Server;
		NetMgr.instance.searchForPeers();
		GameConfig.instance.setState( GameConfig.ConfigState.WAITING_FOR_PEERS );
		
	}
}
