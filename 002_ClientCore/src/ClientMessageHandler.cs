/*
 * Declares the callbacks that ClientNetSession raises as server replies arrive. Every method has
 * an empty body, so a subclass overrides only the events it needs and the rest do nothing.
 */
using System.Collections.Generic;
using Lidgren.Network;


namespace ClientCore {
    public class ClientMessageHandler {

        public virtual void onServerConnect(int statusCode, string statusMsg) { }

        public virtual void onClientAuthorize(int statusCode, string statusMsg) { }

        public virtual void onJoinSession(int statusCode, string statusMsg) { }

        public virtual void onSessionList(List<ClientSessionInfo> sessionInfo) { }

        public virtual void onSessionDetailInfo(ClientSessionDetailInfo detailInfo) { }

        public virtual void onClientList(List<ClientInfo> clientInfo) { }

        public virtual void onStatusMsg(int statusCode, string statusMsg) { }

        public virtual void onSessionNewClientJoin(string clientId) {  }

        public virtual void onSessionClientLeave(string clientId) { }

        /// <summary>
        /// For type bytes at or above MsgUtil.MSG_CUSTOM the type byte is still unread in the
        /// buffer; for lower types the session does not decode, it has already been consumed.
        /// </summary>
        public virtual void processCustomMessage(byte msgType, NetBuffer buffer) { }

    }

}
