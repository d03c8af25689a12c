/*
 * Defines the wire format shared with the server. Each message starts with one type byte, followed
 * by fields in a fixed order, written with NetBuffer Write calls and read back with the matching
 * Read calls. Pack methods write the type byte themselves. Unpack methods expect it to be consumed
 * already, as ClientNetSession.processMessage does.
 */
using Lidgren.Network;

namespace ClientCore {
    public class MsgUtil {
    
        public const byte MSG_CLIENT_CONNECT = 0;
        public const byte MSG_STATUS = 1;
        public const byte MSG_CREATE_SESSION = 2;
        public const byte MSG_JOIN_SESSION = 3;
        public const byte MSG_LEAVE_SESSION = 4;
        public const byte MSG_GET_LIST_SESSIONS = 5;
        public const byte MSG_SESSION_LIST = 6;
        public const byte MSG_GET_SESSION_DETAIL_INFO = 7;
        public const byte MSG_SESSION_DETAIL_INFO = 8;
        public const byte MSG_GET_LIST_CLIENTS = 9;
        public const byte MSG_CLIENT_LIST = 10;
        public const byte MSG_QUEUE_AUTOJOIN_SESSION = 11;
        public const byte MSG_UNQUEUE_AUTOJOIN_SESSION = 12;
        public const byte MSG_AUTOJOIN_SESSION = 13;
        public const byte MSG_SESSION_NEW_CLIENT_JOIN = 14;
        public const byte MSG_SESSION_CLIENT_LEAVE = 15;
        public const byte MSG_CLIENT_DISCONNECT = 19;
        /// <summary>
        /// Type bytes at or above this value belong to the application; processMessage leaves their
        /// type byte unread.
        /// </summary>
        public const byte MSG_CUSTOM = 20;


        /// <summary>
        /// Status codes carried by MSG_STATUS replies; the session tests only for STATUS_OK and
        /// treats any other value as failure.
        /// </summary>
        public const int STATUS_OK = 0;
        public const int STATUS_ERROR_UNKNOWN = 1;
        public const int STATUS_ERROR_AUTHORIZATION_FAILED = 2;
        public const int STATUS_ERROR_SESSION_NOT_FOUND = 3;

        public const byte DISCONNECT_REASON_UNKNOWN = 0;
        public const byte DISCONNECT_REASON_PLAYER_INITIATED = 1;
        public const byte DISCONNECT_REASON_PLAYER_DROPPED = 2;
        public const byte DISCONNECT_REASON_AUTHORIZE_FAILED = 3;

        public static byte peekMsgType(NetBuffer msgIn) {
            // Peeking leaves the read position unchanged, so the caller can still choose whether
            // to consume the byte.
            return msgIn.PeekByte();
        }


        // client connect message
        public static void packClientConnect(NetBuffer msgOut, string userId, string password, string data1, string data2, string data3) {
            // Five strings follow the type byte, and the server must read them in this same order.
            msgOut.Write(MSG_CLIENT_CONNECT);
            msgOut.Write(userId);
            msgOut.Write(password);
            msgOut.Write(data1);
            msgOut.Write(data2);
            msgOut.Write(data3);
        }

        public static void packJoinSession(NetBuffer msgOut, string sessionId, string data1, string data2, string data3) {
            msgOut.Write(MSG_JOIN_SESSION);
            msgOut.Write(sessionId);
            msgOut.Write(data1);
            msgOut.Write(data2);
            msgOut.Write(data3);
        }

        /// <summary>
        /// Serves session-list, detail-info and client-list replies alike, since each carries a
        /// single string.
        /// </summary>
        public static void unpackSessionList(NetBuffer msgIn, out string sessionListInfo) {
            sessionListInfo = msgIn.ReadString();
        }

        public static void unpackStatus(NetBuffer msgIn, out int statusCode, out string statusMsg) {
            // A status body is a 32-bit integer code followed by a message string.
            statusCode = msgIn.ReadInt32();
            statusMsg = msgIn.ReadString();
        }

        public static void packGetListClients(NetBuffer msgOut, string sessionId) {
            msgOut.Write(MSG_GET_LIST_CLIENTS);
            // ClientNetSession passes "" here in place of a null session id.
            msgOut.Write(sessionId);
        }

        public static void unpackSessionNewClientJoined(NetBuffer msgIn, out string clientId) {
            clientId = msgIn.ReadString();
        }

        public static void unpackSessionClientLeave(NetBuffer msgIn, out string clientId) {
            clientId = msgIn.ReadString();
        }





    }
}
