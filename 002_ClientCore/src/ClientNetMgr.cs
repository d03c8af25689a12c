/*
 * Wraps a Lidgren NetClient for one ClientNetSession. init opens the connection, onUpdate is
 * polled to take one incoming message per call, and SendNetMessage sends outgoing buffers. Data
 * messages go to the owning session for decoding, and a status change to Disconnected calls back
 * into the session's disconnect. client stays null until init runs, so isConnected reports false
 * before then.
 */
using System.IO.Compression;
using System.Text;
using Lidgren.Network;

namespace ClientCore {
    public class ClientNetMgr {

        public NetClient client;
        /// <summary>
        /// A single buffer created in init, which each ReadMessage call in onUpdate overwrites with
        /// the next message.
        /// </summary>
        private NetBuffer msgIn;
        /// <summary>
        /// Owning session; it gets data messages and disconnect notices.
        /// </summary>
        private ClientNetSession clientSession;

        public ClientNetMgr(ClientNetSession clientSession) {
            this.clientSession = clientSession;
        }

        public void init(string host, int port, string password) {
            NetConfiguration config = new NetConfiguration("durable");
            client = new NetClient(config);
            // Enabling this type lets server rejections reach onUpdate, where their text is
            // logged.
            client.SetMessageTypeEnabled(NetMessageType.ConnectionRejected, true);
            msgIn = client.CreateBuffer();
            // The password travels as ASCII bytes in the connect request; Encoding.ASCII turns any
            // non-ASCII character into '?'.
            client.Connect(host, port, Encoding.ASCII.GetBytes(password));
        }

        public void onUpdate() {
            NetMessageType type;
            // Each call handles at most one queued message, so replies only arrive while the
            // caller keeps polling.
            if (client.ReadMessage(msgIn, out type)) {
                switch (type) {
                    case NetMessageType.StatusChanged:
                        // The StatusChanged payload is read in this order: the reason string
                        // first, then the status byte.
                        string reason = msgIn.ReadString();
                        NetConnectionStatus s = (NetConnectionStatus)msgIn.ReadByte();
                        if (client.ServerConnection.RemoteHailData != null) {
                            LogMessage("New status: " + s + " (" + reason + ") Remote hail is: " + Encoding.ASCII.GetString(client.ServerConnection.RemoteHailData));
                        } else {
                            LogMessage("New status: " + s + " (" + reason + ") Remote hail hasn't arrived.");
                        }
                        // A refused or dropped connection puts the session back to disconnected.
                        if (s == NetConnectionStatus.Disconnected) {
                            // This calls back into disconnect below, which also shuts the
                            // NetClient down, so init must run again before a new connection.
                            clientSession.disconnect();
                        }
                        break;
                    case NetMessageType.DebugMessage:
                    case NetMessageType.VerboseDebugMessage:
                    case NetMessageType.BadMessageReceived:
                    case NetMessageType.ConnectionRejected:
                        LogMessage(msgIn.ReadString());
                        break;
                    case NetMessageType.Data:
                        LogMessage("received data: " + type + " " + ((object)msgIn).ToString());
                        // The buffer's read position is still at the type byte here, which
                        // processMessage peeks before deciding whether to consume it.
                        clientSession.processMessage(msgIn);
                        break;
                    default:
                        LogMessage("unhandled NetMessageType: " + type + " " + ((object)msgIn).ToString());
                        break;
                }
            }

        }

        /// <summary>
        /// If the client is not connected, the message is dropped and only a log line is written;
        /// guaranteed picks ReliableInOrder1, otherwise UnreliableInOrder1.
        /// </summary>
        public void SendNetMessage(NetBuffer msgOut, bool guaranteed) {
            if (!isConnected()) {
                LogMessage("not connected");
                return;
            }
            if (guaranteed) {
                client.SendMessage(msgOut, NetChannel.ReliableInOrder1);
            } else {
                client.SendMessage(msgOut, NetChannel.UnreliableInOrder1);
            }
        }

        public NetBuffer CreateOutgoingMessage() {
            return client.CreateBuffer();
        }

        public void disconnect() {
            client.Disconnect("Client disconnecting");
            // After Shutdown this NetClient is finished; connecting again goes through init, which
            // builds a new one.
            client.Shutdown("Client disconnecting");
        }

        public bool isConnected() {
            if (client == null) {
                return false;
            }
            // Only Connected counts: while the handshake is still running this returns false, so
            // sends made then are dropped.
            if (client.ServerConnection.Status == NetConnectionStatus.Connected) {
                return true;
            }
            return false;
        }

        public static void LogMessage(string s) {
            NetLog.LogMessage(s);
        }

    }
}
