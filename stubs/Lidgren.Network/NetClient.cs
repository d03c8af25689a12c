// Stand-in for the Lidgren v1 networking library: NetClient, one TCP connection on a background reader thread, polled with ReadMessage.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;

namespace Lidgren.Network {
	public class NetClient {
		private NetConfiguration config;
		private TcpClient tcp;
		private NetworkStream stream;
		private ConcurrentQueue<KeyValuePair<NetMessageType, byte[]>> incoming = new ConcurrentQueue<KeyValuePair<NetMessageType, byte[]>>();
		private HashSet<NetMessageType> enabled = new HashSet<NetMessageType> { NetMessageType.Data, NetMessageType.StatusChanged };

		public NetConnection ServerConnection { get; private set; }

		public NetClient(NetConfiguration config) {
			this.config = config;
		}

		public void SetMessageTypeEnabled(NetMessageType type, bool enabled) {
			if (enabled) this.enabled.Add(type); else this.enabled.Remove(type);
		}

		public NetBuffer CreateBuffer() {
			return new NetBuffer();
		}

		/// <summary>Returns at once; the connection comes up on a background thread and is reported as StatusChanged.</summary>
		public void Connect(string host, int port, byte[] hailData) {
			ServerConnection = new NetConnection { Status = NetConnectionStatus.Connecting };
			tcp = new TcpClient { NoDelay = true }; // each message goes out at once, as a datagram would
			new System.Threading.Thread(() => Run(host, port, hailData)) { IsBackground = true }.Start();
		}

		private void Run(string host, int port, byte[] hailData) {
			string reason = "Connection closed";
			try {
				tcp.Connect(host, port);
				stream = tcp.GetStream();
				NetBuffer hello = new NetBuffer();
				hello.Write(config.AppIdentifier);
				hello.Write(hailData.Length);
				foreach (byte b in hailData) hello.Write(b);
				NetWire.WriteFrame(stream, NetWire.Connect, hello);
				NetBuffer frame = new NetBuffer();
				byte kind;
				while (NetWire.ReadFrame(stream, frame, out kind)) {
					if (kind == NetWire.Approve) {
						SetStatus(NetConnectionStatus.Connected, "Connected");
					} else if (kind == NetWire.Data) {
						Enqueue(NetMessageType.Data, frame.ToArray());
					} else if (kind == NetWire.Reject || kind == NetWire.Disconnect) {
						reason = frame.ReadString();
						if (kind == NetWire.Reject) Enqueue(NetMessageType.ConnectionRejected, frame.ToArray());
						break;
					}
				}
			} catch (Exception e) {
				reason = e.Message;
			}
			tcp.Close();
			SetStatus(NetConnectionStatus.Disconnected, reason);
		}

		private void SetStatus(NetConnectionStatus status, string reason) {
			lock (incoming) {
				if (ServerConnection.Status == status) return;
				ServerConnection.Status = status;
				NetBuffer message = new NetBuffer();
				message.Write(reason);
				message.Write((byte)status);
				Enqueue(NetMessageType.StatusChanged, message.ToArray());
			}
		}

		private void Enqueue(NetMessageType type, byte[] payload) {
			if (enabled.Contains(type)) incoming.Enqueue(new KeyValuePair<NetMessageType, byte[]>(type, payload));
		}

		/// <summary>Non-blocking: false when nothing is waiting, otherwise the buffer holds the message from its start.</summary>
		public bool ReadMessage(NetBuffer intoBuffer, out NetMessageType type) {
			KeyValuePair<NetMessageType, byte[]> message;
			if (!incoming.TryDequeue(out message)) {
				type = NetMessageType.Data;
				return false;
			}
			type = message.Key;
			intoBuffer.Reset(message.Value);
			return true;
		}

		/// <summary>Every channel goes reliably and in order over the one TCP stream.</summary>
		public void SendMessage(NetBuffer data, NetChannel channel) {
			if (ServerConnection == null || ServerConnection.Status != NetConnectionStatus.Connected) return;
			try {
				NetWire.WriteFrame(stream, NetWire.Data, data);
			} catch (Exception e) {
				SetStatus(NetConnectionStatus.Disconnected, e.Message);
			}
		}

		public void Disconnect(string byeMessage) {
			if (ServerConnection == null || ServerConnection.Status != NetConnectionStatus.Connected) return;
			NetBuffer bye = new NetBuffer();
			bye.Write(byeMessage);
			try {
				NetWire.WriteFrame(stream, NetWire.Disconnect, bye);
			} catch (Exception) {
			}
			SetStatus(NetConnectionStatus.Disconnected, byeMessage);
			tcp.Close();
		}

		public void Shutdown(string reason) {
			if (ServerConnection == null) return;
			SetStatus(NetConnectionStatus.Disconnected, reason);
			tcp.Close();
		}
	}
}
