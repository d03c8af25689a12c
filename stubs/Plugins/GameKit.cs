// Stand-in for the iOS GameKit peer-to-peer plug-in: no peer is ever found; the relay path registers peers through GameKitManager.didConnectToPeer.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GameKitSessionMode
{
	Peer,
	Server,
	Client
}

public static class GameKitBinding
{
	static GameKitSessionMode sessionMode = GameKitSessionMode.Peer;

	public static void showPeerPicker(bool showOnlyOnlinePeers)
	{
	}

	public static void setSessionMode(GameKitSessionMode mode)
	{
		sessionMode = mode;
	}

	public static GameKitSessionMode currentSessionMode()
	{
		return sessionMode;
	}

	public static void initializeSessionForOnlineOnly()
	{
	}

	public static string getPeerId()
	{
		return "1";
	}

	public static string displayNameForPeer(string peerId)
	{
		return peerId;
	}

	public static string[] getConnectedPeers()
	{
		return GameKitManager.connectedPeers.ToArray();
	}

	// The send calls return an error text; empty means sent.
	public static string sendData(string objectName, string methodName, string param)
	{
		return "no session";
	}

	public static string sendMessageToPeers(string[] peerIds, string objectName, string methodName, string param)
	{
		return "no session";
	}

	public static void sendRawMessageToAllPeers(string objectName, string methodName, byte[] data, bool reliable)
	{
	}

	public static void invalidateSession()
	{
		GameKitManager.disconnectAll();
	}

	public static void setVoiceChatEnabled(bool enabled)
	{
	}

	public static void enableOutputMetering(bool enabled)
	{
	}

	public static float getInputMeterLevel()
	{
		return 0f;
	}
}

// Keeps the peer lists and raises GameKit's peer events.
public class GameKitManager : MonoBehaviour
{
	public static event Action<string> peerConnected;
	public static event Action<string> peerDisconnected;
	public static event Action<string> peerBecameAvailable;
	public static event Action<string> peerBecameUnavailable;
	public static event Action<string> receivedConnectionRequestFromPeer;
	public static event Action<string> acceptConnectionWithPeerFailed;
	public static event Action peerPickerCancelled;

	public static List<string> availablePeers = new List<string>();
	public static List<string> connectedPeers = new List<string>();

	public static bool isConnected()
	{
		return connectedPeers.Count > 0;
	}

	// What the session calls when a peer joins; a peer already connected is not added twice.
	public void didConnectToPeer(string peerId)
	{
		if (connectedPeers.Contains(peerId))
			return;
		connectedPeers.Add(peerId);
		if (peerConnected != null)
			peerConnected(peerId);
	}

	internal static void disconnectAll()
	{
		List<string> peers = new List<string>(connectedPeers);
		connectedPeers.Clear();
		foreach (string peerId in peers)
			if (peerDisconnected != null)
				peerDisconnected(peerId);
	}
}
