/*
 * Parses the server's session list, a pipe-separated string with a leading count followed by one
 * "id:players" or "id:players:data" entry per session, into ClientSessionInfo objects. Null or
 * empty input returns null rather than an empty list.
 */
using System;
using System.Collections.Generic;

namespace ClientCore {
    public class ClientSessionInfo {
        public string sessionId;
        public int numPlayers;
        public string data;

        public ClientSessionInfo() {
        }

        public static List<ClientSessionInfo> parseList(string s) {
            if (s == null) {
                return null;
            }
            if (s == "") {
                return null;
            }
            List<ClientSessionInfo> values = new List<ClientSessionInfo>();

            // Example: "2|s1:3|s2:0:x" yields s1 with 3 players and no data, then s2 with 0
            // players and data "x".
            string[] tokens = s.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
            int numSessions = int.Parse(tokens[0]);
            // The entries built come from the tokens after the count, not from numSessions.
            for (int i = 1; i < tokens.Length; i++) {
                string[] tokens2 = tokens[i].Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries);
                ClientSessionInfo sessionInfo = new ClientSessionInfo();
                sessionInfo.sessionId = tokens2[0];
                sessionInfo.numPlayers = int.Parse(tokens2[1]);
                if (tokens2.Length > 2) {
                    sessionInfo.data = tokens2[2];
                }
                values.Add(sessionInfo);
            }
            return values;
        }


    }
}
