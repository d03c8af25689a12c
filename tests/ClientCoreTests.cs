/*
 * Runs the ClientCore networking client against an in-process RelayServer over loopback: one test
 * takes two sessions through connect, authorize, join, client list and a custom message, the other
 * checks which requests a session refuses and which it lets it retry. Handler keeps the last
 * status code of each callback in a nullable field, so null means no reply has arrived yet. Pump
 * runs every session's update() on the test thread and polls a condition, so callbacks only fire
 * while it runs. Each step waits for its status before the next is sent, and each test disconnects
 * its sessions and stops its relay in finally.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ClientCore;
using Lidgren.Network;
using Xunit;

public class ClientCoreTests {
	class Handler : ClientMessageHandler {
		/// <summary>
		/// Null until the matching callback fires; tests set them back to null before a repeated
		/// request so the next wait sees only the new reply.
		/// </summary>
		public int? connectStatus, authorizeStatus, joinStatus, otherStatus;
		public List<string> clients;
		/// <summary>
		/// Left at 0 until a custom message arrives, so the wait on it uses a nonzero type (21).
		/// </summary>
		public byte customType;
		public string customText;
		public int customNumber;

		public override void onServerConnect(int statusCode, string statusMsg) { connectStatus = statusCode; }
		public override void onClientAuthorize(int statusCode, string statusMsg) { authorizeStatus = statusCode; }
		public override void onJoinSession(int statusCode, string statusMsg) { joinStatus = statusCode; }
		public override void onStatusMsg(int statusCode, string statusMsg) { otherStatus = statusCode; }
		/// <summary>
		/// Keeps only the user ids, which the test compares after sorting.
		/// </summary>
		public override void onClientList(List<ClientInfo> clientInfo) { clients = clientInfo.Select(c => c.userId).ToList(); }

		public override void processCustomMessage(byte msgType, NetBuffer buffer) {
			buffer.ReadByte(); // custom types arrive with their type byte unread
			customType = msgType;
			customText = buffer.ReadString();
			customNumber = buffer.ReadInt32();
		}
	}

	/// <summary>Calls update() on every session until the condition holds or the time is up.</summary>
	static bool Pump(Func<bool> until, int milliseconds, params ClientNetSession[] sessions) {
		// The condition is checked after each round of updates, with a 1 ms sleep between rounds
		// to keep the loop from spinning.
		Stopwatch watch = Stopwatch.StartNew();
		while (watch.ElapsedMilliseconds < milliseconds) {
			foreach (ClientNetSession s in sessions) s.update();
			if (until()) return true;
			Thread.Sleep(1);
		}
		// One last check after the time is up, so a condition reached on the final round still
		// counts; false means it never held.
		return until();
	}

	[Fact]
	public void TwoClientsMeetInASessionAndExchangeACustomMessage() {
		RelayServer relay = new RelayServer();
		// The tests connect to whatever relay.Port reports after this call rather than to a fixed
		// port.
		relay.Start(0);
		Handler hostHandler = new Handler(), remoteHandler = new Handler();
		ClientNetSession host = new ClientNetSession(hostHandler), remote = new ClientNetSession(remoteHandler);
		try {
			host.connectToServer("127.0.0.1", relay.Port, "pass");
			remote.connectToServer("127.0.0.1", relay.Port, "pass");
			Assert.True(Pump(() => hostHandler.connectStatus == 0 && remoteHandler.connectStatus == 0, 10000, host, remote));

			// Both sessions use the password the relay accepts; the other test shows that "wrong"
			// fails.
			host.sendClientAuthorize("host", "password", "", "", "");
			remote.sendClientAuthorize("remote", "password", "", "", "");
			Assert.True(Pump(() => hostHandler.authorizeStatus == 0 && remoteHandler.authorizeStatus == 0, 10000, host, remote));

			host.sendJoinSession("defaultSession", "", "", "");
			remote.sendJoinSession("defaultSession", "", "", "");
			Assert.True(Pump(() => hostHandler.joinStatus == 0 && remoteHandler.joinStatus == 0, 10000, host, remote));

			host.sendGetClientList("defaultSession");
			remote.sendGetClientList("defaultSession");
			Assert.True(Pump(() => hostHandler.clients != null && remoteHandler.clients != null, 10000, host, remote));
			// Sorted first, since the order in which the relay lists clients is not asserted.
			Assert.Equal(new[] { "host", "remote" }, hostHandler.clients.OrderBy(id => id));
			Assert.Equal(new[] { "host", "remote" }, remoteHandler.clients.OrderBy(id => id));

			// Byte 21, then "hello", then 42: the same order Handler.processCustomMessage reads
			// them back.
			NetBuffer msg = host.createOutgoingMessage();
			msg.Write((byte)21);
			msg.Write("hello");
			msg.Write(42);
			host.SendMessage(msg, true);
			Assert.True(Pump(() => remoteHandler.customType != 0, 10000, host, remote));
			Assert.Equal(21, remoteHandler.customType);
			Assert.Equal("hello", remoteHandler.customText);
			Assert.Equal(42, remoteHandler.customNumber);
			Assert.Equal(0, hostHandler.customType); // not echoed to the sender
		} finally {
			// Runs even when an assertion fails, so the relay's port is let go for the next test.
			host.disconnect();
			remote.disconnect();
			relay.Stop();
		}
	}

	[Fact]
	public void RequestsInTheWrongStateAreRefusedAndFailedRequestsCanBeRetried() {
		RelayServer relay = new RelayServer();
		relay.Start(0);
		Handler handler = new Handler();
		ClientNetSession session = new ClientNetSession(handler);
		try {
			session.connectToServer("127.0.0.1", relay.Port, "pass");
			Assert.True(Pump(() => handler.connectStatus == 0, 10000, session));

			// Join before authorize: refused on the client, so no reply of any kind comes back.
			session.sendJoinSession("defaultSession", "", "", "");
			// A negative check can only wait a while; 300 ms of updates with neither join nor
			// status reply stands for none coming.
			Assert.False(Pump(() => handler.joinStatus != null || handler.otherStatus != null, 300, session));

			// A failed authorize puts the state back to CONNECTED, so the request can be made again.
			session.sendClientAuthorize("player", "wrong", "", "", "");
			Assert.True(Pump(() => handler.authorizeStatus != null, 10000, session));
			Assert.Equal(MsgUtil.STATUS_ERROR_AUTHORIZATION_FAILED, handler.authorizeStatus);
			Assert.Equal(1, session.authorizeFailCount);

			// Cleared so the wait below cannot be satisfied by the earlier error code.
			handler.authorizeStatus = null;
			session.sendClientAuthorize("player", "password", "", "", "");
			Assert.True(Pump(() => handler.authorizeStatus == 0, 10000, session));

			// After a disconnect, or a dropped connection, the session connects again.
			session.disconnect();
			handler.connectStatus = null;
			session.connectToServer("127.0.0.1", relay.Port, "pass");
			Assert.True(Pump(() => handler.connectStatus == 0, 10000, session));
			// Stopping the relay under a connected session; 500 ms of updates with a never-true
			// condition let the session see the dropped connection.
			relay.Stop();
			Pump(() => false, 500, session);
			// A new relay, so the reconnect below reads relay.Port again.
			relay = new RelayServer();
			relay.Start(0);
			handler.connectStatus = null;
			session.connectToServer("127.0.0.1", relay.Port, "pass");
			Assert.True(Pump(() => handler.connectStatus == 0, 10000, session));
		} finally {
			session.disconnect();
			// By now relay holds the second server; the first was already stopped.
			relay.Stop();
		}
	}
}
