/*
 * Drives the client side of a connect, authorize and join-session protocol as a state machine over
 * the STATE_ values. Request methods check the current state, move it forward and send through
 * ClientNetMgr. processMessage decodes the server's replies, which ClientNetMgr.onUpdate hands
 * over, and processStatus uses the state to decide which request a status answers before notifying
 * the ClientMessageHandler. The caller must keep calling update for replies to arrive. Each step
 * must wait for the previous reply, because every request is accepted only from the state that
 * reply sets.
 */
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using Lidgren.Network;


namespace ClientCore {
    public class ClientNetSession {


        /// <summary>
        /// The numeric order matters: sendGetClientList accepts any state &gt;= STATE_AUTHORIZED,
        /// which covers authorized, joining, in session and leaving.
        /// </summary>
        public static int STATE_DISCONNECTED = 0;
        public static int STATE_CONNECTING = 1;
        public static int STATE_CONNECTED = 2;
        public static int STATE_AUTHORIZING = 3;
        public static int STATE_AUTHORIZED = 4;
        public static int STATE_JOINING_SESSION = 5;
        public static int STATE_IN_SESSION = 6;
        public static int STATE_LEAVING_SESSION = 7;

        private ClientNetMgr clientNetMgr;
        private ClientMessageHandler msgHandler;
        /// <summary>
        /// Starts at 0, STATE_DISCONNECTED, as the field default.
        /// </summary>
        private int state;
        /// <summary>
        /// Counts rejected authorizations since the last successful connect. It is reset to zero
        /// when the connect status is OK and is not read in this class.
        /// </summary>
        public int authorizeFailCount;

        public ClientNetSession(ClientMessageHandler msgHandler) {
            this.msgHandler = msgHandler;
            this.clientNetMgr = new ClientNetMgr(this);
        }

        public void connectToServer(string host, int port, string password) {
            // STATE_CONNECTED is not set here; it comes later, when the first status message in
            // STATE_CONNECTING carries STATUS_OK.
            if (state == STATE_DISCONNECTED) {
                state = STATE_CONNECTING;
                clientNetMgr.init(host, port, password);
            } else {
                NetLog.LogMessage("Error: Attempt to connectToServer failed");
            }
        }

        public void sendClientAuthorize(string userId, string password, string data1, string data2, string data3) {
            // Example: after a good connect the state is 2; this moves it to 3, and processStatus
            // then sets 4 on success or returns it to 2 on failure.
            if (state == STATE_CONNECTED) {
                state = STATE_AUTHORIZING;
                NetBuffer msg = clientNetMgr.CreateOutgoingMessage();
                MsgUtil.packClientConnect(msg, userId, password, data1, data2, data3);
                clientNetMgr.SendNetMessage(msg, true);
            } else {
                NetLog.LogMessage("Error: Attempt to authorize client failed");
            }
        }

        public void sendJoinSession(string sessionId, string data1, string data2, string data3) {
            // Accepted only when authorized and not already in or joining a session; the reply in
            // processStatus sets STATE_IN_SESSION or returns the state to STATE_AUTHORIZED.
            if (state == STATE_AUTHORIZED) {
                state = STATE_JOINING_SESSION;
                NetBuffer msg = clientNetMgr.CreateOutgoingMessage();
                MsgUtil.packJoinSession(msg, sessionId, data1, data2, data3);
                clientNetMgr.SendNetMessage(msg, true);
            } else {
                NetLog.LogMessage("Error: join session failed.");
            }
        }

        public void processSessionList(NetBuffer buffer) {
            string tmp;
            // The raw string is also echoed to the console; when parseList returns null for an
            // empty or missing list, the handler is not called.
            MsgUtil.unpackSessionList(buffer, out tmp);
            Console.WriteLine("Session List raw: " + tmp);
            List<ClientSessionInfo> sessionInfo = ClientSessionInfo.parseList(tmp);
            if (sessionInfo != null) {
                msgHandler.onSessionList(sessionInfo);
            }
        }

        public void processSessionDetailInfo(NetBuffer buffer) {
            string tmp;
            // Detail info arrives as one string, so the same single-string reader used for session
            // lists serves here.
            MsgUtil.unpackSessionList(buffer, out tmp);
            ClientSessionDetailInfo detailInfo = ClientSessionDetailInfo.parse(tmp);
            if (detailInfo != null) {
                msgHandler.onSessionDetailInfo(detailInfo);
            }
        }


        public void sendGetClientList(string sessionId) {
            if (state >= STATE_AUTHORIZED) {
                NetBuffer msg = clientNetMgr.CreateOutgoingMessage();
                // A null session id is sent as an empty string.
                if (sessionId == null) {
                    MsgUtil.packGetListClients(msg, "");
                } else {
                    MsgUtil.packGetListClients(msg, sessionId);
                }
                clientNetMgr.SendNetMessage(msg, true);
            } else {
                NetLog.LogMessage("Error: Attempt to get session list failed.");
            }
        }

        public void processClientList(NetBuffer buffer) {
            string tmp;
            MsgUtil.unpackSessionList(buffer, out tmp);
            List<ClientInfo> clientInfo = ClientInfo.parseList(tmp);
            if (clientInfo != null) {
                msgHandler.onClientList(clientInfo);
            }
        }

        public void processSessionNewClientJoin(NetBuffer buffer) {
            string tmp;
            MsgUtil.unpackSessionNewClientJoined(buffer, out tmp);
            msgHandler.onSessionNewClientJoin(tmp);
        }

        public void processSessionClientLeave(NetBuffer buffer) {
            string tmp;
            MsgUtil.unpackSessionClientLeave(buffer, out tmp);
            msgHandler.onSessionClientLeave(tmp);
        }

        public void processStatus(NetBuffer buffer) {
            int statusCode;
            string statusMsg;
            MsgUtil.unpackStatus(buffer, out statusCode, out statusMsg);
            // A status reply carries no request id, so the current state decides which request it
            // answers; a status that arrives in any other state goes to onStatusMsg.
            if (state == STATE_CONNECTING) {
                if (statusCode == MsgUtil.STATUS_OK) {
                    state = STATE_CONNECTED;
                    authorizeFailCount = 0;
                } else {
                    // if we received a proper rejection, then we could loop in a connecting state so set it back.
                    state = STATE_DISCONNECTED;
                }
                msgHandler.onServerConnect(statusCode, statusMsg);
            } else if (state == STATE_AUTHORIZING) {
                if (statusCode == MsgUtil.STATUS_OK) {
                    state = STATE_AUTHORIZED;
                } else {
                    // A rejected authorization drops back to connected so sendClientAuthorize can
                    // be retried; two bad passwords in a row leave authorizeFailCount at 2.
                    authorizeFailCount++;
                    state = STATE_CONNECTED;
                }
                msgHandler.onClientAuthorize(statusCode, statusMsg);
            } else if (state == STATE_JOINING_SESSION) {
                if (statusCode == MsgUtil.STATUS_OK) {
                    state = STATE_IN_SESSION;
                } else {
                    state = STATE_AUTHORIZED;
                }
                msgHandler.onJoinSession(statusCode, statusMsg);
            } else if (state == STATE_LEAVING_SESSION) {
                // No handler callback is raised for a leave, and the state changes only on
                // STATUS_OK.
                if (statusCode == MsgUtil.STATUS_OK) {
                    state = STATE_AUTHORIZED;
                }
            } else {
                msgHandler.onStatusMsg(statusCode, statusMsg);
            }

        }

        public void processMessage(NetBuffer buffer) {

            byte msgType = MsgUtil.peekMsgType(buffer);
            // Built-in types below MSG_CUSTOM have their type byte consumed, so the process
            // methods start at the payload; custom types keep it for processCustomMessage.
            if (msgType < MsgUtil.MSG_CUSTOM) {
                msgType = buffer.ReadByte(); // skip header(msgType)
            }
            switch (msgType) {
                case MsgUtil.MSG_STATUS:
                    processStatus(buffer);
                    break;
                case MsgUtil.MSG_SESSION_LIST:
                    processSessionList(buffer);
                    break;
                case MsgUtil.MSG_SESSION_DETAIL_INFO:
                    processSessionDetailInfo(buffer);
                    break;
                case MsgUtil.MSG_CLIENT_LIST:
                    processClientList(buffer);
                    break;
                case MsgUtil.MSG_SESSION_NEW_CLIENT_JOIN:
                    processSessionNewClientJoin(buffer);
                    break;
                case MsgUtil.MSG_SESSION_CLIENT_LEAVE:
                    processSessionClientLeave(buffer);
                    break;
                default:
                    msgHandler.processCustomMessage(msgType, buffer);
                    break;

            }
        }


        public NetBuffer createOutgoingMessage() {
            return clientNetMgr.CreateOutgoingMessage();
        }

        /// <summary>
        /// reliable selects the ReliableInOrder1 channel, otherwise UnreliableInOrder1; nothing is
        /// sent when not connected.
        /// </summary>
        public void SendMessage(NetBuffer msg, bool reliable) {
            clientNetMgr.SendNetMessage(msg, reliable);
        }

        public void update() {
            // Must be called repeatedly; each call handles at most one incoming message.
            clientNetMgr.onUpdate();
        }

        /// <summary>
        /// Reached both from the caller and from ClientNetMgr when the connection status becomes
        /// Disconnected. Resetting state lets connectToServer run again.
        /// </summary>
        public void disconnect() {
            clientNetMgr.disconnect();
            state = STATE_DISCONNECTED;
        }

    }
}
