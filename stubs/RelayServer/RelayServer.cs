// Stand-in for the game's relay/session server: just enough of ClientCore's MsgUtil protocol for two clients to meet in a session.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ClientCore;
using Lidgren.Network;

/// <summary>
/// Accepts clients of the Lidgren replacement (app id "durable", hail "pass"), answers authorize
/// (password "password", unique non-empty user id), join (creates the session, tells every member of
/// the joiner) and client-list requests, and passes custom messages (type 20 and up) unchanged to the
/// other members of the sender's session. A session is simply the set of members with the same id.
/// </summary>
public class RelayServer {
	private class Member {
		public NetworkStream stream;
		public string userId;
		public string session;
	}

	private TcpListener listener;
	private List<Member> members = new List<Member>();

	/// <summary>The port actually listened on (useful after Start(0)).</summary>
	public int Port { get; private set; }

	public void Start(int port) {
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		new Thread(AcceptLoop) { IsBackground = true }.Start();
		Log("listening on 127.0.0.1:" + Port);
	}

	public void Stop() {
		listener.Stop();
		lock (members) {
			foreach (Member m in members) m.stream.Close();
		}
		Log("stopped");
	}

	private void AcceptLoop() {
		while (true) {
			TcpClient tcp;
			try {
				tcp = listener.AcceptTcpClient();
			} catch (Exception) {
				return;
			}
			new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
		}
	}

	private void Serve(TcpClient tcp) {
		tcp.NoDelay = true; // relayed at once, as datagrams would be
		Member m = new Member { stream = tcp.GetStream() };
		string reason = "connection closed";
		try {
			NetBuffer msg = new NetBuffer();
			byte kind;
			if (!NetWire.ReadFrame(m.stream, msg, out kind) || kind != NetWire.Connect) return;
			string appId = msg.ReadString();
			byte[] hail = new byte[msg.ReadInt32()];
			for (int i = 0; i < hail.Length; i++) hail[i] = msg.ReadByte();
			if (appId != "durable" || Encoding.ASCII.GetString(hail) != "pass") {
				NetBuffer no = new NetBuffer();
				no.Write("Wrong application id or server password");
				NetWire.WriteFrame(m.stream, NetWire.Reject, no);
				Log("rejected a connection (app id '" + appId + "')");
				return;
			}
			lock (members) {
				NetWire.WriteFrame(m.stream, NetWire.Approve, null);
				members.Add(m);
				Log("client connected");
				SendStatus(m, MsgUtil.STATUS_OK, "connected");
			}
			while (NetWire.ReadFrame(m.stream, msg, out kind)) {
				if (kind == NetWire.Disconnect) {
					reason = msg.ReadString();
					break;
				}
				if (kind == NetWire.Data) {
					lock (members) Handle(m, msg);
				}
			}
		} catch (Exception e) {
			reason = e.Message;
		} finally {
			lock (members) {
				if (members.Remove(m)) Leave(m, reason);
			}
			tcp.Close();
		}
	}

	private void Handle(Member m, NetBuffer msg) {
		byte type = msg.PeekByte();
		if (type >= MsgUtil.MSG_CUSTOM) {
			if (m.session == null) {
				Log("dropped message " + type + " from " + Name(m) + ": not in a session");
				return;
			}
			List<Member> others = InSession(m.session).Where(o => o != m).ToList();
			foreach (Member o in others) Send(o, msg);
			Log("relayed message " + type + " from " + m.userId + " to " + others.Count + " member(s)");
			return;
		}
		msg.ReadByte();
		if (type == MsgUtil.MSG_CLIENT_CONNECT) {
			string userId = msg.ReadString();
			string password = msg.ReadString();
			if (userId == "" || password != "password" || members.Any(o => o.userId == userId)) {
				Log("refused authorize of '" + userId + "'");
				SendStatus(m, MsgUtil.STATUS_ERROR_AUTHORIZATION_FAILED, "Authorization failed");
			} else {
				m.userId = userId;
				Log("authorized " + userId);
				SendStatus(m, MsgUtil.STATUS_OK, "authorized");
			}
		} else if (type == MsgUtil.MSG_JOIN_SESSION) {
			string sessionId = msg.ReadString();
			if (m.userId == null) {
				Log("refused join of " + Name(m) + ": not authorized");
				SendStatus(m, MsgUtil.STATUS_ERROR_AUTHORIZATION_FAILED, "Not authorized");
				return;
			}
			m.session = sessionId;
			Log(m.userId + " joined session " + sessionId);
			// The reply carries the session id: the client keeps it as its session name.
			SendStatus(m, MsgUtil.STATUS_OK, sessionId);
			foreach (Member o in InSession(sessionId)) SendString(o, MsgUtil.MSG_SESSION_NEW_CLIENT_JOIN, m.userId);
		} else if (type == MsgUtil.MSG_GET_LIST_CLIENTS) {
			string sessionId = msg.ReadString();
			if (sessionId == "") sessionId = m.session;
			List<string> ids = InSession(sessionId).Select(o => o.userId).ToList();
			string list = ids.Count + "|" + string.Join("|", ids);
			Log("client list for " + Name(m) + ": " + list);
			SendString(m, MsgUtil.MSG_CLIENT_LIST, list);
		} else {
			Log("ignored message " + type + " from " + Name(m));
		}
	}

	private void Leave(Member m, string reason) {
		Log(Name(m) + " disconnected (" + reason + ")");
		if (m.session == null) return;
		foreach (Member o in InSession(m.session)) SendString(o, MsgUtil.MSG_SESSION_CLIENT_LEAVE, m.userId);
	}

	private IEnumerable<Member> InSession(string sessionId) {
		return members.Where(o => sessionId != null && o.session == sessionId);
	}

	private void SendStatus(Member to, int statusCode, string statusMsg) {
		NetBuffer msg = new NetBuffer();
		msg.Write(MsgUtil.MSG_STATUS);
		msg.Write(statusCode);
		msg.Write(statusMsg);
		Send(to, msg);
	}

	private void SendString(Member to, byte type, string text) {
		NetBuffer msg = new NetBuffer();
		msg.Write(type);
		msg.Write(text);
		Send(to, msg);
	}

	private void Send(Member to, NetBuffer msg) {
		try {
			NetWire.WriteFrame(to.stream, NetWire.Data, msg);
		} catch (Exception) {
			// The receiver's own thread notices the broken connection and removes it.
		}
	}

	private static string Name(Member m) {
		return m.userId ?? "an unauthorized client";
	}

	private static void Log(string line) {
		Console.WriteLine("[relay] " + line);
	}
}
