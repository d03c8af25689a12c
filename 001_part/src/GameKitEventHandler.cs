using UnityEngine;

/// <summary>
/// Only logs GameKit peer events. It subscribes in OnEnable and unsubscribes in OnDisable.
/// </summary>
public class GameKitEventHandler : MonoBehaviour {

	public GameKitEventHandler () {
		
	}
	
	void Awake () {
	
	}

	/// <summary>
	/// Runs again each time the component is re-enabled, so the handlers come back.
	/// </summary>
	void OnEnable () {
		GameKitManager.peerConnected += onPeerConnected;
		GameKitManager.peerDisconnected += onPeerDisconnected;
		GameKitManager.peerBecameAvailable += onPeerBecameAvailable;
		GameKitManager.peerBecameUnavailable += onPeerBecameUnavailable;
		GameKitManager.receivedConnectionRequestFromPeer += onReceivedConnectionRequestFromPeer;
		GameKitManager.acceptConnectionWithPeerFailed += onAcceptConnectionWithPeerFailed;
		GameKitManager.peerPickerCancelled += onPeerPickerCancelled;
	}
	
	/// <summary>
	/// Unsubscribing keeps the static GameKitManager events from holding a reference to this object
	/// after it is disabled.
	/// </summary>
	void OnDisable () {
		GameKitManager.peerConnected -= onPeerConnected;
		GameKitManager.peerDisconnected -= onPeerDisconnected;
		GameKitManager.peerBecameAvailable -= onPeerBecameAvailable;
		GameKitManager.peerBecameUnavailable -= onPeerBecameUnavailable;
		GameKitManager.receivedConnectionRequestFromPeer -= onReceivedConnectionRequestFromPeer;
		GameKitManager.acceptConnectionWithPeerFailed -= onAcceptConnectionWithPeerFailed;
		GameKitManager.peerPickerCancelled -= onPeerPickerCancelled;
	}
	
	//NOTE: make sure we log every device using every type of platform as the Editor will implement its own stub of GameKit's networking.		
	//For that reason we cannot count on a console message of "receivedDataFromPeer" when a message is sent out. As far as the Editor is concerned, that message is a loop back.
	public void onPeerConnected( string peerId)
	{
		logMesssage( "onPeerConnected");
	}
	
	
	public void onPeerDisconnected( string peerId )
	{
		logMesssage( "onPeerDisconnected");
	}
	
	
	public void onPeerBecameAvailable( string peerId )
	{
		logMesssage( "onPeerBecameAvailable");
	}
	
	
	public void onPeerBecameUnavailable( string peerId )
	{
		logMesssage( "onPeerBecameUnavailable");
	}
	
	
	public void onReceivedConnectionRequestFromPeer( string peerId )
	{
		logMesssage( "onReceivedConnectionRequestFromPeer");
	}
	
	
	public void onAcceptConnectionWithPeerFailed( string peerId )
	{
		logMesssage( "onAcceptConnectionWithPeerFailed");
	}
	
	
	public void onPeerPickerCancelled()
	{
		logMesssage( "onPeerPickerCancelled");
	}

	public void logMesssage (string s) {
		print (s);
	}
}
