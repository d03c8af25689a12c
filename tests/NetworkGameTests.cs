using System;
using System.Collections.Generic;
using System.Threading;
using ClientCore;
using Example;
using Lidgren.Network;
using UnityEngine;
using Xunit;

/// <summary>
/// JOBS.md 31 (two-player game through the relay) and 32 (GameKit demo scenes). The game runs in this process;
/// the other player is a ClientCore peer on the same relay that answers with the game's own message code.
/// </summary>
public class NetworkGameTests {
	/// <summary>The other player: joins the relay's session and hands each game message to React at once.</summary>
	class Peer : ClientMessageHandler {
		public readonly ClientNetSession session;
		public readonly List<byte> received = new List<byte>();
		public Action<byte, ByteStreamIn> React = (t, m) => { };
		public Action Every = () => { };
		public string lastMoveId;
		public Vector3 lastMovePos;
		readonly string name;

		public Peer(string name, int port) {
			this.name = name;
			session = new ClientNetSession(this);
			session.connectToServer("127.0.0.1", port, "pass");
		}
		public override void onServerConnect(int statusCode, string statusMsg) { session.sendClientAuthorize(name, "password", "", "", ""); }
		public override void onClientAuthorize(int statusCode, string statusMsg) { session.sendJoinSession("defaultSession", "", "", ""); }
		public override void processCustomMessage(byte msgType, NetBuffer buffer) {
			received.Add(msgType);
			ByteStreamIn msg = new LidgrenByteStreamIn(buffer);
			float time, moveX, moveY;
			if (msgType == GameMsgUtil.MSG_MOVE_STATE) GameMsgUtil.unpackMoveState(msg, out lastMoveId, out time, out lastMovePos, out moveX, out moveY);
			else React(msgType, msg);
		}
		public void Send(Action<ByteStreamOut> pack, bool reliable = true) {
			LidgrenByteStreamOut o = new LidgrenByteStreamOut(session.createOutgoingMessage());
			pack(o);
			session.SendMessage(o.msg, reliable);
		}
	}

	/// <summary>Runs game frames (and the peer) until the condition holds; false after maxSeconds of game time.</summary>
	static bool Run(Func<bool> until, float maxSeconds, Peer peer) {
		for (int i = 0; i < maxSeconds / Program.FrameTime; i++) {
			if (until()) return true;
			Program.Step();
			peer.session.update();
			peer.Every();
			Thread.Sleep(1);
		}
		return until();
	}

	/// <summary>The relay on a free port, the game started as the editor in the main menu, pointed at the relay.</summary>
	static RelayServer StartEditorMenu() {
		GameKitBinding.invalidateSession(); // peers are the plug-in's statics; none left from another test
		RelayServer relay = new RelayServer();
		relay.Start(0);
		MainMenuNet.RelayPort = relay.Port;
		GameHost.Start(GameHost.NewDataFolder(), editor: true);
		GameHost.Wait(0.5f);
		GameHost.Tap("BtnMultiplayer");
		return relay;
	}

	/// <summary>
	/// In the level: the other player walks right (its move states stamped on the host's clock, one a frame) and the
	/// avatar follows; the local player's own position reaches the peer under the local net id.
	/// </summary>
	static void PlayersFollowEachOther(Peer peer, string otherId, string ownId, float clockOffset) {
		GameObject avatar = GameObject.Find("PlayerRemote"), player = GameObject.Find("Player");
		Assert.IsType<GameActorPlayerRemote>(avatar.GetComponent<GameActorPlayer>());
		Vector3 start = avatar.transform.position, pos = start;
		int frame = 0;
		peer.Every = () => {
			if (++frame % 3 > 0) return; // at the owner's send rate, 0.1 s
			pos.x += 0.3f;
			peer.Send(o => GameMsgUtil.packMoveState(o, otherId, Time.time + clockOffset, pos, 1f, 0f), false);
		};
		Assert.True(Run(() => avatar.transform.position.x > start.x + 2f, 3f, peer));
		Assert.Equal(start.y, avatar.transform.position.y, 3);
		Assert.True(avatar.transform.position.x < pos.x); // behind the newest state: it interpolates
		Assert.Equal(ownId, peer.lastMoveId);
		Assert.Equal(player.transform.position.x, peer.lastMovePos.x, 1);
		peer.Every = () => { };
	}

	static void Stop(RelayServer relay, Peer peer) {
		peer.session.disconnect();
		if (NetMgr.instance) NetMgr.instance.disconnect();
		relay.Stop();
	}

	[Fact]
	public void HostMeetsClientGoesToTheShopThenPlaysTheLevelTogether() {
		RelayServer relay = StartEditorMenu();
		GameHost.Tap("BtnHostGame");
		Assert.IsType<LidgrenNetMgr>(NetMgr.instance);
		Peer remote = new Peer("remote", relay.Port);
		try {
			string level = null;
			remote.React = (type, msg) => {
				string character, tale, start;
				if (type == GameMsgUtil.MSG_SERVER_CONFIG) {
					GameMsgUtil.unpackServerConfig(msg, out character, out tale, out level, out start);
					remote.Send(o => GameMsgUtil.packRemoteConfig(o, "Archer"));
				}
				else if (type == GameMsgUtil.MSG_PING) remote.Send(o => GameMsgUtil.packPong(o));
				else if (type == GameMsgUtil.MSG_LOAD_LEVEL) GameMsgUtil.unpackLoadLevel(msg, out level);
			};
			Assert.True(Run(() => GameConfig.instance.currentState == GameConfig.ConfigState.CHOOSE_NEW_OR_LOAD, 5f, remote));
			Assert.Equal(new[] { "remote" }, GameKitManager.connectedPeers);
			Assert.Equal("Connected to : remote", GameConfig.instance.txtStatus.text);

			GameHost.Tap("BtnNew");
			GameHost.Tap("BtnSlot1");
			Assert.True(Run(() => remote.received.Contains(GameMsgUtil.MSG_LOAD_LEVEL), 5f, remote));
			Assert.Equal(new byte[] { GameMsgUtil.MSG_SERVER_CONFIG, GameMsgUtil.MSG_PING, GameMsgUtil.MSG_LOAD_LEVEL }, remote.received);
			Assert.Equal("shop", level);
			Assert.Equal("Archer", GameConfig.instance.characterOther);
			Assert.True(GameConfig.instance.clientPing >= 0f);
			Assert.Equal(GameConfig.ConfigState.PLAY, GameConfig.instance.currentState);
			Assert.True(Run(() => GameHost.Log.ToString().Contains("Level 'shop'") || Application.loadedLevelName != MainMenuScene.Name, 2f, remote));

			// In the shop the host chose a character and played the chapter (BtnPlay): the same exchange, then its level.
			GameConfig.instance.character = "Warrior";
			remote.received.Clear();
			GameConfig.instance.playChapter();
			Assert.True(Run(() => Application.loadedLevelName == "Tavern", 5f, remote));
			Assert.Equal("Tavern", level);
			Assert.Equal(0f, Time.timeScale); // frozen until the client is ready
			remote.Send(o => GameMsgUtil.packStatus(o, GameMsgUtil.STATUS_READY));
			Assert.True(Run(() => remote.received.Contains(GameMsgUtil.MSG_SERVER_TIME), 2f, remote));
			Assert.Equal(1f, Time.timeScale);
			Assert.True(GameConfig.instance.playersAreReady);
			PlayersFollowEachOther(remote, "PlayerClient", "PlayerServer", 0f);
			Assert.Empty(EngineHost.Errors);
		} finally { Stop(relay, remote); }
	}

	[Fact]
	public void ClientAnswersTheHostsConfigAndPingThenPlaysTheLevelItIsSent() {
		RelayServer relay = StartEditorMenu();
		GameHost.Tap("BtnJoinGame");
		Peer host = new Peer("host", relay.Port);
		try {
			string character = null;
			host.React = (type, msg) => { if (type == GameMsgUtil.MSG_REMOTE_CONFIG) GameMsgUtil.unpackRemoteConfig(msg, out character); };
			Assert.True(Run(() => GameConfig.instance.txtStatus.text == "Connected, waiting for host . . .", 5f, host));
			Assert.Equal(GameConfig.ConfigState.WAIT_FOR_SERVER, GameConfig.instance.currentState);

			GameConfig.instance.character = "Wizard";
			host.Send(o => GameMsgUtil.packServerConfig(o, "Warrior", "The Dark Lord of Darkness", "Tavern", "PlayerStart"));
			host.Send(o => GameMsgUtil.packPing(o));
			Assert.True(Run(() => host.received.Count == 2, 5f, host));
			Assert.Equal(new byte[] { GameMsgUtil.MSG_REMOTE_CONFIG, GameMsgUtil.MSG_PONG }, host.received);
			Assert.Equal("Wizard", character);
			Assert.Equal("Warrior", GameConfig.instance.characterOther);
			Assert.Equal(GameConfig.ConfigState.WAIT_FOR_SERVER, GameConfig.instance.currentState);

			host.Send(o => GameMsgUtil.packLoadLevel(o, "Tavern"));
			Assert.True(Run(() => GameConfig.instance.currentState == GameConfig.ConfigState.PLAY, 2f, host));
			Assert.False(Run(() => Application.loadedLevelName == "Tavern", 1.4f, host));
			Assert.True(Run(() => Application.loadedLevelName == "Tavern", 0.5f, host));

			// Ready after half a second, frozen until the host's clock comes; then the clocks agree (host = 100 s ahead).
			Assert.True(Run(() => host.received.Contains(GameMsgUtil.MSG_STATUS), 2f, host));
			Assert.Equal(0f, Time.timeScale);
			host.Send(o => GameMsgUtil.packServerTime(o, Time.time + 100f, 0.02f, false));
			Assert.True(Run(() => Time.timeScale == 1f, 2f, host));
			Assert.True(GameConfig.instance.playersAreReady);
			Assert.Equal(100f, GameConfig.instance.serverTimeOffset, 0);
			PlayersFollowEachOther(host, "PlayerServer", "PlayerClient", 100f);
			Assert.Empty(EngineHost.Errors);
		} finally { Stop(relay, host); }
	}

	[Fact]
	public void GameKitDemoScenesCallThePluginAndARawMessageReachesTheHandler() {
		GameKitBinding.invalidateSession();
		GameHost.Start(GameHost.NewDataFolder());
		Application.LoadLevel(GameKitScenes.Test);
		GameHost.Wait(0.1f);
		Assert.Equal(GameKitScenes.Test, Application.loadedLevelName);
		foreach (string label in new[] { "Set Session Mode Client", "Get Connected Peers", "Send Time to Peers", "Send Time to 1st Peer", "Get Peer Display Name", "Get Meter Level" })
			Program.Execute("click " + label);
		Assert.Equal(GameKitSessionMode.Client, GameKitBinding.currentSessionMode());
		string log = GameHost.Log.ToString();
		foreach (string line in new[] { "Total connected peers: 0", "failed to send: no session", "current sessionMode: Client", "input meter level: 0" })
			Assert.Contains(line, log);
		Assert.DoesNotContain("Display name", log);

		Program.Execute("click Raw Message Send Scene");
		Assert.Equal(GameKitScenes.RawSend, Application.loadedLevelName);
		Program.Execute("click Send Raw Data to Peers");
		Assert.DoesNotContain("could not find any GCTestObjects", GameHost.Log.ToString());
		Program.Execute("click Back to First Scene");
		Assert.Equal(GameKitScenes.Test, Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);

		// A device host: the GameKit manager in a server session; a raw message to the manager's object ends in the
		// host's handler.
		GameHost.Start(GameHost.NewDataFolder());
		GameHost.Wait(0.5f);
		GameHost.Tap("BtnMultiplayer");
		GameHost.Tap("BtnHostGame");
		Assert.IsType<GameKitNetMgr>(NetMgr.instance);
		Assert.Equal(GameKitSessionMode.Server, GameKitBinding.currentSessionMode());
		GameHost.Wait(1f);
		Assert.Equal("Searching for other players . . .", GameConfig.instance.txtStatus.text);
		ByteStreamOut msg = NetMgr.instance.createOutStream();
		GameMsgUtil.packRemoteConfig(msg, "Archer");
		Assert.NotNull(GameObject.Find("GameKitNetMgr"));
		GameKitNetMgr.receivedRawBytes(msg.getBytes());
		Assert.Equal("Archer", GameConfig.instance.characterOther);
		Assert.True(GameConfig.instance.readyToLoad);
		Assert.Empty(EngineHost.Errors);
	}
}
